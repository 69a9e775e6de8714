/*
 * Creates browsers into a given container by name and hwnd, and closes them.
 */
using System;

namespace Melmedex.ACT.Interfaces.System
{
    public interface IACTBrowserController
    {
        void Close();

        void CreateBrowser(IACTBrowserContainer container, String name, Int64 hwnd);
    }
}
