/*
 * Combines a disposable product with the extension API it hosts and a command runner whose
 * arguments and vars default to null.
 */
namespace Melmedex.ACT.Interfaces.Common
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Text;
    using global::System.Threading.Tasks;

    public interface IACTProduct : IProduct, IDisposable
    {
        IExtAPI ExtAPI { get; }

        Dictionary<string, object> ExecuteCommand(string cmd, Dictionary<string, object> args = null, string vars = null);
    }
}
