/*
 * The Fluent host combines script access with the basic application interface. It adds info
 * logging and runs a function on the UI thread, returning the result as an object, with an
 * overload that passes one argument.
 */
namespace Melmedex.ACT.Interfaces.Common
{
    using Melmedex.Utilities.Sdk;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Text;
    using global::System.Threading.Tasks;

    public interface IFluentApplication : IApplicationScript, IApplication
    {
        [Published]
        void LogInfo(string msg);

        [Published]
        object InvokeUIThread(Func<object> action);

        [Published]
        object InvokeUIThread(Func<object, object> action, object arg);
    }
}
