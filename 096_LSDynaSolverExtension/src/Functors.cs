using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// Class myFunctor: general concept for a class managing a delegate for a function or an action.  
    /// Additionally, a condition list is seized by delegate. This list describes the dependency of this functor.
    /// Using the condition list and a list transmitted as a parameter, one can check, if this functor is allowed to be executed, 
    /// which meaning that there is a match between the parameter list and the local condition list.
    /// </summary>
    /// <typeparam name="T">
    /// type of delegate
    /// </typeparam>
    public class myFunctor<T>
    {
        /// <summary>
        /// C#-delegate which may be a delegate of a function or of an action. All delegates are processed using
        /// the object-identifier. Just, if the invoke is executed, certain conversions to one or another type are carried out.
        /// </summary>
        public T Delegate;

        // list of conditions which needs to be fulfilled to execute the delegate
        private readonly List<Tuple<string, string>> _conditions = new List<Tuple<string, string>>();

        /// <summary>
        /// default value which is used, if this functor cannot be executed, because of the conditions-demand is not fulfilled
        /// </summary>
        protected object DefaultValue;

        // method to check, if local condition-set matches the conditions in the parameter list
        protected bool CanExecute(List<Tuple<string, string>> conditions)
        {
            // check if all local conditions are included in the parameter set with the right value
            foreach (var condition in _conditions)
            {
                // FindLast means that when a key appears more than once in the passed list, its
                // last entry decides.
                var conds = conditions.FindLast(o => (o.Item1 == condition.Item1));
                // A required key missing from the passed list blocks execution, while extra passed
                // keys are ignored; an empty condition list always allows execution.
                if (conds == null)
                {
                    return false;
                }

                if (conds.Item2 != condition.Item2)
                {
                    return false;
                }
            }
            return true;
        }

        // Invoke-method to run the functor, using the conditions - though it is neccasry to check, if the invoke-method is allowed to run
        protected object Invoke(List<Tuple<string, string>> conditions, object[] args)
        {
            object result = DefaultValue;

            try
            {
                // check if delegate is an instantiated delegate object
                var dele = Delegate as Delegate;
                // A null delegate leaves result at DefaultValue.
                if (dele != null)
                {
                    // retrieve result value (maybe void)
                    result = dele.DynamicInvoke(args);
                }
            }
            catch (Exception)
            {
                // Any exception from the delegate is passed on to the caller.
                throw;
            }

            return result;
        }

        protected myFunctor(T mydelegate)
        {
            this.Delegate = mydelegate;
        }

        protected myFunctor(object defaultValue)
        {
            DefaultValue = defaultValue;
        }

        public myFunctor(List<Tuple<string, string>> conditions)
        {
            // The list is stored by reference, so later changes to the caller's list change the
            // conditions.
            this._conditions = conditions;
        }

        public myFunctor(T mydelegate, List<Tuple<string, string>> conditions)
            : this(mydelegate)
        {
            this._conditions = conditions;
        }

        #region Properties

        public List<Tuple<string, string>> Conditions
        {
            get { return _conditions; }
        }
        #endregion
    }

    /// <summary>
    /// Class CallbackFunc: general function class with one input paramter and a return-parameter 
    /// - if all needed conditions are not fulfilled, the default value is returned
    /// </summary>
    /// <typeparam name="T1"></typeparam>
    /// <typeparam name="TResult"></typeparam>
    public  abstract class FuncCallBack<T1, TResult> : myFunctor<Func<T1, TResult>>
    {
        // instantiation of a class-type uses the default consructor with null as result - 
        // int- and bool-types have values, which are used as default value
        // just valuetypes have to be used with the default-command
        public FuncCallBack(Func<T1, TResult> func): base (func)
        {
            // default(TResult) is null for reference types and zero or false for value types;
            // subclasses may overwrite it.
            DefaultValue = default(TResult);
        }

        public FuncCallBack(Func<T1, TResult> func, List<Tuple<string, string>> conditions)
            : base(func, conditions)
        {
            DefaultValue = default(TResult);
        }

        public TResult Invoke(List<Tuple<string, string>> conditions, T1 arg1)
        {
            // A failed condition check returns DefaultResult(arg1) instead of DefaultValue;
            // DefaultValue is only used when the delegate is null or throws.
            if (!CanExecute(conditions))
                return DefaultResult(arg1);

            // When TResult is a value type and DefaultValue is null, this cast throws.
            return (TResult)base.Invoke(conditions, new[] { (object)arg1 });
        }

        protected abstract TResult DefaultResult(T1 arg1);
    }

    /// <summary>
    /// Class ActionFunc: general functor-class for an action function call with conditions; 
    /// ActionFunc has one parameter an one return-paremeter; if all needed conditions are not fulfilled, the default value is returned
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ActionFunc<T> : myFunctor<Action<T>>
    {
        protected ActionFunc(Action<T> mydelegate) : base(mydelegate)
        {
        }

        protected ActionFunc(object defaultValue): base(defaultValue)
        {
        }

        public ActionFunc(List<Tuple<string, string>> conditions) : base(conditions)
        {
        }

        public ActionFunc(Action<T> mydelegate, List<Tuple<string, string>> conditions)
            : base(mydelegate, conditions)
        {
        }

        public void Invoke(List<Tuple<string, string>> conditions, T arg1)
        {
            if (!CanExecute(conditions))
            {
                return;
            }

            base.Invoke(conditions, new[] { (object)arg1 });
        }
    }

    /// <summary>
    /// Class ActionFunc: general functor-class for an action function call with conditions; 
    /// ActionFunc has one parameter an one return-paremeter
    /// </summary>
    public class ActionFunc : myFunctor<Action>
    {
        protected ActionFunc(Action mydelegate) : base(mydelegate)
        {
        }

        protected ActionFunc(object defaultValue) : base(defaultValue)
        {
        }

        public ActionFunc(List<Tuple<string, string>> conditions)
            : base(conditions)
        {
        }

        public ActionFunc(Action mydelegate, List<Tuple<string, string>> conditions)
            : base(mydelegate, conditions)
        {
        }

        public void Invoke(List<Tuple<string, string>> conditions)
        {
            if (!CanExecute(conditions))
            {
                return;
            }

            // This resolves to the protected base Invoke with an empty argument array, so a
            // parameterless delegate is called.
            Invoke(conditions, new object[] {});
        }
    }

    public class CommandLineFunc : FuncCallBack<string, string>
    {
        public CommandLineFunc(Func<string, string> func) : base(func)
        {
            // The empty string is returned only when the delegate is null or throws; a failed
            // condition check passes the argument through unchanged.
            DefaultValue = "";
        }


        public CommandLineFunc(Func<string, string> func, List<Tuple<string, string>> conditions) : base(func, conditions)
        {
            DefaultValue = "";
        }

        // return arg
        protected override string DefaultResult(string arg1)
        {
            return arg1;
        }        
    }


    public static class Composition
    {
        // functor composition
        public static Func<T, T> Compose<T>(Func<T, T> f1, Func<T, T> f2) {
            // f2 runs first: Compose(f, g)(x) = f(g(x)).
            return arg => f1(f2(arg));
        }

        public static Func<T1, T3> Compose<T1, T2, T3>(Func<T1, T2> f1, Func<T2, T3> f2) {
            // The order is reversed from the overload above: f1 runs first, then f2.
            return (v) => f2(f1(v));
        }
    }
}
