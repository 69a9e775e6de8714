/*
 * The Mechanical host combines script access with the basic application interface. It runs a
 * function on the UI thread, optionally with one argument, and exposes an untyped internal object.
 * It logs errors, info and warnings, reports whether it is hidden, and has an active unit system
 * that can be both read and set.
 */
namespace Melmedex.ACT.Interfaces.Common
{
    using global::System;
    using Melmedex.Utilities.Sdk;

    public interface IMechanicalApplication : IApplicationScript, IApplication
    {
        [Published]
        object InvokeUIThread(Func<object> action);

        [Published]
        object InvokeUIThread(Func<object, object> action, object arg);

        [Published]
        object InternalObject { get; }

        [Published]
        void LogError(String msg);

        [Published]
        void LogInfo(String msg);

        [Published]
        void LogWarning(String msg);

        [Published]
        Boolean Hidden { get; }

        [Published]
        MechanicalUnitSystem ActiveUnitSystem { get; set; }
    }
}
