/*
 * Typed front ends for callbacks that return a value, one class for each count of arguments from
 * zero to three. Each Invoke packs its arguments, in order, into an object array, hands it to the
 * base Callback's untyped Invoke, and casts the object returned to TResult. Every constructor sets
 * the base class's DefaultValue to default(TResult), for example 0 for int or null for a reference
 * type.
 */
using System;

namespace Melmedex.ACT.Core.Callbacks
{
    public class FuncCallback<TResult> : Callback<Func<TResult>>
    {
        public FuncCallback(Core.Application.ApplicationAPI application) : base(application) { DefaultValue = default(TResult); }

        public TResult Invoke()
        {
            return (TResult)Invoke(new object[] { });
        }
    }

    public class FuncCallback<T1, TResult> : Callback<Func<T1, TResult>>
    {
        public FuncCallback(Core.Application.ApplicationAPI application) : base(application) { DefaultValue = default(TResult); }

        public TResult Invoke(T1 arg1)
        {
            return (TResult)base.Invoke(new object[] { arg1 });
        }
    }

    public class FuncCallback<T1, T2, TResult> : Callback<Func<T1, T2, TResult>>
    {
        public FuncCallback(Core.Application.ApplicationAPI application) : base(application) { DefaultValue = default(TResult); }

        public TResult Invoke(T1 arg1, T2 arg2)
        {
            return (TResult)Invoke(new object[] { arg1, arg2 });
        }
    }

    public class FuncCallback<T1, T2, T3, TResult> : Callback<Func<T1, T2, T3, TResult>>
    {
        public FuncCallback(Core.Application.ApplicationAPI application) : base(application) { DefaultValue = default(TResult); }

        public TResult Invoke(T1 arg1, T2 arg2, T3 arg3)
        {
            return (TResult)Invoke(new object[] { arg1, arg2, arg3 });
        }
    }
}
