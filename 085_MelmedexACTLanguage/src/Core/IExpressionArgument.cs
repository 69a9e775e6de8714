/*
 * Contract for a value-producing argument that raises change notifications.
 */
using System;

namespace Melmedex.ACT.Language.Core
{
    public interface IExpressionArgument
    {
        object GetValue();
        event EventHandler Changed;
        void OnPropertyChanged(string name);
    }
}
