/*
 * Gives each extension hook a typed wrapper over the Callback and OrderableCallback bases, so
 * callers pass real arguments instead of building object arrays. Each Invoke packs its arguments
 * into an object array, in the delegate's parameter order, and hands it to the base class's
 * object-array Invoke. Where the delegate returns a value, the untyped result is cast back. Every
 * class takes the ApplicationAPI in its constructor and passes it straight to the base. The
 * validity checks and the orderable function wrappers also set DefaultValue there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.DataModel;

namespace Melmedex.ACT.Core.Callbacks
{
    public class OnInit : Callback<Action<string>>
    {
        public OnInit(ApplicationAPI application)
            : base(application) { }

        /// <summary>
        /// The string goes into a one-element array. The call binds to the base object-array
        /// overload because an object[] cannot convert to string, so it cannot recurse into this
        /// method.
        /// </summary>
        public void Invoke(string extContext)
        {
            Invoke(new object[] { extContext });
        }
    }

    public class OnInitEntity : Callback<Action<IUserObject>>
    {
        public OnInitEntity(ApplicationAPI application)
            : base(application) { }

        public void Invoke(IUserObject entity)
        {
            base.Invoke(new object[] { entity });
        }
    }

    public class OnInitProp : Callback<Action<IUserObject, ISimProperty>>
    {
        public OnInitProp(ApplicationAPI application)
            : base(application) { }

        public void Invoke(IUserObject entity, ISimProperty prop)
        {
            Invoke(new object[] { entity, prop });
        }
    }

    public class OnClick : Callback<Action<IDataModelObject>>
    {
        public OnClick(ApplicationAPI application)
            : base(application) { }

        public void Invoke(IDataModelObject obj)
        {
            base.Invoke(new object[] { obj });
        }
    }

    public class OnClickAction : Callback<Action<IUserObject>>
    {
        public OnClickAction(ApplicationAPI application)
            : base(application) { }

        public void Invoke(IUserObject entity)
        {
            base.Invoke(new object[] { entity });
        }
    }

    public class OnLoadSave : Callback<Action<string>>
    {
        public OnLoadSave(ApplicationAPI application)
            : base(application) { }

        public void Invoke(string currentFolder)
        {
            Invoke(new object[] { currentFolder });
        }
    }

    public class SaveExt : Callback<Action<BinaryWriter>>
    {
        public SaveExt(ApplicationAPI application)
            : base(application) { }

        public void Invoke(BinaryWriter writer)
        {
            Invoke(new object[] { writer });
        }
    }

    public class ResumeExt : Callback<Action<BinaryReader>>
    {
        public ResumeExt(ApplicationAPI application) 
            : base(application) { }

        public void Invoke(BinaryReader reader)
        {
            Invoke(new object[] { reader });
        }
    }

    /// <summary>
    /// Its result is a plain int, and the constructor gives it a default of -1.
    /// </summary>
    public class IsSolverAnalysisValid : Callback<Func<IUserSolver, bool, int>>
    {
        public IsSolverAnalysisValid(ApplicationAPI application)
            : base(application)
        {
            DefaultValue = -1;
        }

        public int Invoke(IUserSolver obj, bool firstCheck)
        {
            // The unboxing cast needs the base to return a boxed int, such as the -1 default. A
            // null result throws NullReferenceException. A boxed value of another type, even a
            // long, throws InvalidCastException.
            return (int)Invoke(new object[] { obj, firstCheck });
        }
    }

    public class IsAnalysisValid : Callback<Func<IAnalysis, bool, int>>
    {
        public IsAnalysisValid(ApplicationAPI application)
            : base(application) 
        {
            DefaultValue = -1;
        }

        public int Invoke(IAnalysis obj, bool firstCheck)
        {
            // Same unboxing rule as IsSolverAnalysisValid: only a boxed int survives the cast.
            return (int)Invoke(new object[] { obj, firstCheck });
        }
    }

    public class OnActiveObjectChange : Callback<Action<object>>
    {
        public OnActiveObjectChange(ApplicationAPI application) : base(application) { }

        public void Invoke(object activeObject)
        {
            // The base qualifier is required here. Because activeObject is typed object, an
            // unqualified Invoke(new object[] {...}) would bind to this Invoke(object) and recurse
            // without end.
            base.Invoke(new object[] { activeObject });
        }
    }

    public class OnReady : Callback<Action>
    {
        public OnReady(ApplicationAPI application) : base(application) { }

        public void Invoke()
        {
            // An empty array, not null, stands for a call with no arguments.
            Invoke(new object[] {});
        }
    }

    public class OnCreate : Callback<Func<IUserObject, object>>
    {
        public OnCreate(ApplicationAPI application) : base(application) { }

        public object Invoke(IUserObject entity)
        {
            // The base result is returned uncast, since the delegate's return type is already
            // object.
            return base.Invoke(new object[] { entity });
        }
    }

    public class OnJournalRecord : Callback<Func<string, IDictionary<string, object>>>
    {
        public OnJournalRecord(ApplicationAPI application) : base(application) { }

        public IDictionary<string, object> Invoke(string name)
        {
            // This is a reference cast. A null result passes through as null, while a result that
            // is not an IDictionary<string, object> throws InvalidCastException.
            return (IDictionary<string, object>)Invoke(new object[]{ name });
        }
    }

    public class OnJournalExecute : Callback<Action<string, IDictionary<string, object>>>
    {
        public OnJournalExecute(ApplicationAPI application) : base(application) { }

        /// <summary>
        /// Takes a concrete Dictionary although the delegate parameter is IDictionary, and returns
        /// the base result as object although the delegate is an Action.
        /// </summary>
        public object Invoke(string name, Dictionary<string, object> dictionary)
        {
            return Invoke(new object[]{name, dictionary});
        }
    }

    public class ActionCallback: Callback<Action>
    {
        public ActionCallback(ApplicationAPI application)
            : base(application)
        {
        }

        public void Invoke()
        {
            Invoke(new object[] {});
        }
    }

    /// <summary>
    /// T1 may itself be object or object[]. The base qualifier keeps the call on the object-array
    /// overload rather than letting it bind back to Invoke(T1).
    /// </summary>
    public class ActionCallback <T1> : Callback<Action<T1>>
    {
        public ActionCallback(ApplicationAPI application)
            : base(application)
        { }

        public void Invoke(T1 arg1)
        {
            base.Invoke(new object[] { arg1 });
        }
    }

    public class ActionCallback<T1, T2> : Callback<Action<T1, T2>>
    {
        public ActionCallback(ApplicationAPI application)
            : base(application)
        { }

        public void Invoke(T1 arg1, T2 arg2)
        {
            // No overload here takes a single array, so the unqualified call reaches the base.
            Invoke(new object[] { arg1, arg2 });
        }
    }

    public class OrderableFuncCallback<TResult> : OrderableCallback<Func<TResult>>
    {
        /// <summary>
        /// default(TResult) is null for reference types and zero for value types, for example 0 for
        /// int or false for bool.
        /// </summary>
        public OrderableFuncCallback(ApplicationAPI application) : base(application){ DefaultValue = default(TResult);}

        public TResult Invoke()
        {
            // For a value-type TResult, a null from the base throws NullReferenceException on
            // unboxing. For a reference type, null passes through unchanged.
            return (TResult) Invoke(new object[] {});
        }
    }

    public class OrderableFuncCallback<T1, TResult> : OrderableCallback<Func<T1, TResult>>
    {
        public OrderableFuncCallback(ApplicationAPI application) : base(application){ DefaultValue = default(TResult);}

        public TResult Invoke(T1 arg1)
        {
            // The base qualifier guards against T1 being object or object[], just as in
            // ActionCallback<T1>.
            return (TResult) base.Invoke(new object[] { arg1 });
        }
    }

    public class OrderableFuncCallback<T1, T2, TResult> : OrderableCallback<Func<T1, T2, TResult>>
    {
        public OrderableFuncCallback(ApplicationAPI application) : base(application){ DefaultValue = default(TResult);}

        public TResult Invoke(T1 arg1, T2 arg2)
        {
            return (TResult) Invoke(new object[] {arg1, arg2});
        }
    }

    public class OrderableFuncCallback<T1, T2, T3, TResult> : OrderableCallback<Func<T1, T2, T3, TResult>>
    {
        public OrderableFuncCallback(ApplicationAPI application) : base(application){ DefaultValue = default(TResult);}

        /// <summary>
        /// The three arguments keep their declared order inside the array, matching the Func&lt;T1,
        /// T2, T3, TResult&gt; parameter order.
        /// </summary>
        public TResult Invoke(T1 arg1, T2 arg2, T3 arg3)
        {
            return (TResult) Invoke(new object[] {arg1, arg2, arg3});
        }
    }  
}
