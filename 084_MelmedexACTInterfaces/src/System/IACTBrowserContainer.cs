/*
 * Binds an IACTBrowser to a container along with 64-bit child and parent values.
 */
using System;

namespace Melmedex.ACT.Interfaces.System
{
    public interface IACTBrowserContainer
    {
        void AssociateBrowser(IACTBrowser browser, Int64 child, Int64 parent);
    }
}
