/*
 * The DesignModeler host combines script access with the basic application interface. It runs a
 * function on the UI thread and returns its result as an object, with one overload forwarding a
 * single argument, and it exposes an untyped internal object.
 */
using System;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Common
{
    public interface IDesignModelerApplication : IApplicationScript, IApplication
    {
        [Published]
        object InvokeUIThread(Func<object> action);

        [Published]
        object InvokeUIThread(Func<object, object> action, object arg);

        [Published]
        object InternalObject { get; }
    }
}
