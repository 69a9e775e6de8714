/*
 * Lets a three-argument action callback be invoked with typed arguments, which are packed into one
 * object array for the base class's Invoke.
 */
using System;

namespace Melmedex.ACT.Core.Callbacks
{
    public class ActionCallback<T1, T2, T3> : Callback<Action<T1, T2, T3>>
    {
        public ActionCallback(Core.Application.ApplicationAPI application)
            : base(application)
        { }

        public void Invoke(T1 arg1, T2 arg2, T3 arg3)
        {
            Invoke(new object[] { arg1, arg2, arg3 });
        }
    }
}
