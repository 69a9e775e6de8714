/*
 * Binds a callable to a typed callback object and invokes it with fallback and error logging. The
 * callable can be a global variable in a script scope, a member of a controller object looked up
 * through ObjectOperations, or a C# method turned into a delegate. Every Initialize overload
 * resets and then sets IsValid. Invoke returns DefaultValue until a binding succeeds or after
 * Invalidate. Otherwise it may route the call through the application's CBCallDelegate, and
 * InternalInvoke runs the bound delegate and turns exceptions into InvokeException plus log
 * entries. The many subclasses fix the delegate type T, expose a typed Invoke that casts the
 * object result, and some override ReadDataModel to read extra XML settings and switch themselves
 * off.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.IO;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Core.Locale;
using Microsoft.Scripting.Hosting;
using Melmedex.ACT.Core.XmlDataModel;

namespace Melmedex.ACT.Core.Callbacks
{
  /// <summary>
  /// T is the delegate type the bound function must convert to. IsValid starts false, so a freshly
  /// constructed callback returns DefaultValue from Invoke until one of the Initialize overloads
  /// succeeds.
  /// </summary>
  public abstract class Callback<T> : ICallback
  {
    /// <summary>
    /// Set by every Initialize path. When non-null, InternalInvoke uses its engine's
    /// ExceptionOperations to format failures instead of logging the raw exception.
    /// </summary>
    private Microsoft.Scripting.Hosting.ScriptScope _scope;
    /// <summary>
    /// Used only for non-global lookups, where the member is searched on _controller.
    /// </summary>
    private ObjectOperations  _operations;
    /// <summary>
    /// Display name reported when lookup fails. In the data model overloads it is the tag name,
    /// which can differ from _functionName.
    /// </summary>
    private string            _name;
    /// <summary>
    /// Name actually looked up in the scope or on the controller, and reported in invoke errors.
    /// GetCommands also reads it to build its Id.
    /// </summary>
    protected string          _functionName;
    /// <summary>
    /// Object searched for the member in non-global mode, or the target instance bound into
    /// CSharpDelegate.
    /// </summary>
    private object            _controller;
    /// <summary>
    /// Provides CBCallDelegate, which Invoke uses when UseStandardCallProcess is true.
    /// </summary>
    private Core.Application.ApplicationAPI _application;
    /// <summary>
    /// The constructor sets this to true. Subclasses that set it false make Invoke call
    /// InternalInvoke directly instead of through the application.
    /// </summary>
    public bool UseStandardCallProcess { get; set; }

    /// <summary>
    /// Returned when the callback is invalid, when no delegate is bound, or when the call throws.
    /// Subclasses whose Invoke casts with (bool) or (int) set a matching default so the cast also
    /// works on these fallback paths.
    /// </summary>
    public object DefaultValue { get; set; }
    /// <summary>
    /// Holds the last failure. InternalInvoke may replace the outer exception with an inner
    /// UserErrorMessageException.
    /// </summary>
    public System.Exception InvokeException { get; private set; }
       /// <summary>
       /// Cleared at the start of each Invoke, or each direct call in GetValue, so it reflects only
       /// the latest call.
       /// </summary>
       public bool IsInvokeException { get; protected set; }
    /// <summary>
    /// True for scope-variable lookup. False for controller members and C# methods.
    /// </summary>
    public bool IsGlobal { get; private set; }
    public bool IsValid { get; protected set; }
    /// <summary>
    /// Copied from the data model by ReadDataModel, and only when the tag is a CallbackBase.
    /// </summary>
    public bool CanInterrupt { get; set; }
    /// <summary>
    /// Delegate resolved from the script side. InternalInvoke uses it only when CSharpDelegate is
    /// null.
    /// </summary>
    public T Delegate { get; set; }
    /// <summary>
    /// Set only by the MethodInfo overload. When present, it takes priority over Delegate in
    /// InternalInvoke.
    /// </summary>
    public System.Delegate CSharpDelegate { get; set; }

    protected Callback(Core.Application.ApplicationAPI application) : this(null, application) { }

        /// <summary>
        /// Leaves IsValid at its default false. Binding happens later in an Initialize overload.
        /// </summary>
        protected Callback(object defaultValue, Core.Application.ApplicationAPI application)
    {
      DefaultValue = defaultValue;
      _application = application;
      UseStandardCallProcess = true;
    }

    /// <summary>
    /// After this, Invoke returns DefaultValue without calling the delegate, until an Initialize
    /// succeeds again.
    /// </summary>
    public void Invalidate()
    {
      IsValid = false;
    }
        /// <summary>
        /// Records and logs a failure for callers that invoke the delegate themselves, as GetValue
        /// does, without the inner-exception search done in InternalInvoke.
        /// </summary>
        protected void SendError(System.Exception e)
        {
            IsInvokeException = true;
            InvokeException = e;
            Messages.Log.WriteError(Message.Format("Error when invoking function '{0}'.", _functionName), e, Messages.LogMessageVisibility.Always);
        }

        /// <summary>
        /// Does not check IsValid; Invoke does that. If neither delegate is set, it returns
        /// DefaultValue without logging anything.
        /// </summary>
        public object InternalInvoke(params object[] args)
    {
      object retValue = DefaultValue;

      try
      {
        System.Delegate d = null;
        if (CSharpDelegate != null)
        {
          d = CSharpDelegate;
        }
        else
        {
          d = Delegate as System.Delegate;
        }

        if (d != null)
        {
          // DynamicInvoke wraps an exception thrown by the target in a TargetInvocationException,
          // which is why the catch below walks the InnerException chain.
          retValue = d.DynamicInvoke(args);
        }
      }
      catch (System.Exception ex)
      {
        IsInvokeException = true;
        InvokeException = ex;
        System.Exception userException = ex;
        // Stops at the first UserErrorMessageException or at the end of the chain. For example, a
        // TargetInvocationException wrapping a UserErrorMessageException stops on the second step,
        // so InvokeException becomes the inner user exception.
        while (!(userException is Interfaces.Common.UserErrorMessageException) && (userException.InnerException != null))
          userException = userException.InnerException;

        if (userException is Interfaces.Common.UserErrorMessageException)
          InvokeException = userException;
        // User errors are logged as a plain message containing only their text. Every other
        // exception goes down the error path.
        if (InvokeException is Interfaces.Common.UserErrorMessageException)
          Messages.Log.WriteMessage(InvokeException.Message);
        else
        {
          // With a scope, a header line is logged, then one formatted entry per exception in the
          // chain, outermost first, with newlines replaced by <br>. Without a scope, one entry
          // carries the exception with Always visibility.
          if (_scope != null)
          {
            System.Exception exception = ex;
            Messages.Log.WriteError(Message.Format("Error when invoking function '{0}'.", _functionName));
            while(exception != null)
            {
              string message = _scope.Engine.GetService<ExceptionOperations>().FormatException(exception);
              Messages.Log.WriteError(message.Replace("\n","<br>"));
              exception = exception.InnerException;
            }
          }
          else
            Messages.Log.WriteError(Message.Format("Error when invoking function '{0}'.", _functionName), ex, Messages.LogMessageVisibility.Always);
        }
      }
      // When DynamicInvoke threw, retValue was never reassigned, so the caller gets DefaultValue.
      return retValue;
    }

    /// <summary>
    /// Public entry point. It checks validity first, then resets the exception flag, then
    /// dispatches.
    /// </summary>
    public object Invoke(params object[] args)
    {
      if (!IsValid)
        return DefaultValue;

      IsInvokeException = false;
      object value = DefaultValue;

      // value is captured by the lambda. If the lambda is not run, value stays DefaultValue.
      if (UseStandardCallProcess)
        _application.CBCallDelegate(() => { value = InternalInvoke(args); });
      else
        value = InternalInvoke(args);

      return value;
    }

    /// <summary>
    /// Shared resolution step for the name-based overloads. It clears CSharpDelegate, because a
    /// delegate left over from an earlier MethodInfo binding would otherwise win in InternalInvoke.
    /// </summary>
    private void Initialize(ScriptScope scope, ObjectOperations operations)
    {
      _scope      = scope;
      _operations = operations;
      IsValid = false;
      CSharpDelegate = null;

      // A null or empty name leaves the callback invalid and logs nothing.
      if (string.IsNullOrEmpty(_functionName))
        return;
      
      try
      {
        // Global mode reads a variable from the scope and converts it to T. A failed conversion
        // also lands in the catch below.
        if (IsGlobal)
        {
          if (_scope.ContainsVariable(_functionName))
          {
            Delegate = _scope.GetVariable<T>(_functionName);
          }
          else
          {
            
            // Throwing here sends a missing name into the same catch, so all lookup failures share
            // one log message.
            throw new Exception();
          }
        }
        else
        {
          // Existence is checked case-insensitively; for example, "OnInit" matches a member named
          // "oninit". GetMember is then called with its ignoreCase flag set to true, so the fetch
          // matches the same way.
          string searchMemberName = _functionName.ToLower(CultureInfo.InvariantCulture);
          bool hasMember = _operations.GetMemberNames(_controller).Any(name => name.ToLower(CultureInfo.InvariantCulture) == searchMemberName);
          
          if (hasMember)
          {
            Delegate = _operations.GetMember<T>(_controller, _functionName, true);
          }
          else
          {
            
            throw new Exception();
          }
        }
        // Reached only when a delegate was obtained without an exception.
        IsValid = true;
      }
      catch
      {
        var msg = Message.Format("Unable to find callback method '{0}', named '{1}', in python file.", _name, _functionName);
        Messages.Log.WriteError(msg);
      }
    }

    /// <summary>
    /// Binds a C# method on instance as a delegate of type T. CreateDelegate throws when the
    /// signature does not fit T; the catch logs that with the method and target type, and IsValid
    /// stays false. Delegate and _operations are not touched here.
    /// </summary>
    public void Initialize(ScriptScope scope, object instance, MethodInfo minfo)
    {
      _controller  = instance;
      _scope       = scope;
      _functionName = minfo.Name;
      _name         = minfo.Name;

      IsGlobal    = false;

      IsValid = false;
      try
      {
        CSharpDelegate = System.Delegate.CreateDelegate(typeof(T), _controller, minfo);
        if (CSharpDelegate != null)
        {
          IsValid = true;
        }
      }
      catch (Exception ex)
      {
        var msg = Message.Format("Can't create callback {0}. {1} => {2}", new object[] { _functionName, minfo.ToString(), typeof(T).ToString() });
        Messages.Log.WriteError(msg, ex, Messages.LogMessageVisibility.Always);
      }
    }

    /// <summary>
    /// Looks up memberName on instance through the private resolver, in non-global mode. The member
    /// name also serves as the display name.
    /// </summary>
    public void Initialize(ScriptScope scope, object instance, string memberName, ObjectOperations operations)
    {
      _controller   = instance;
      _functionName = memberName;
      _name         = memberName;

      IsGlobal = false;
      Initialize(scope, operations);
    }

    /// <summary>
    /// Resolves first and reads settings second. A subclass ReadDataModel that sets IsValid false
    /// therefore overrides a successful lookup rather than being overwritten by it.
    /// </summary>
    public virtual void Initialize(ScriptScope scope, Core.XmlDataModel.Action dataModel, ObjectOperations operations)
    {
      Initialize(scope, dataModel.FunctionName, dataModel.TagName , operations);
      ReadDataModel(dataModel);
    }

      /// <summary>
      /// Same sequence as the Action overload: global lookup of FunctionName, with TagName as the
      /// display name, then ReadDataModel.
      /// </summary>
      public virtual void Initialize(ScriptScope scope, CallbackBase dataModel, ObjectOperations operations)
      {
         Initialize(scope, dataModel.FunctionName, dataModel.TagName , operations);
         ReadDataModel(dataModel);
      }


    /// <summary>
    /// The function name doubles as the display name used in the failure message.
    /// </summary>
    public virtual void Initialize(ScriptScope scope, string functionName, ObjectOperations operations)
    {
      Initialize(scope, functionName, functionName, operations);
    }

    /// <summary>
    /// Every string-based overload ends here in global mode, which looks functionName up as a scope
    /// variable.
    /// </summary>
    public virtual void Initialize(ScriptScope scope, string functionName, string name, ObjectOperations operations)
    {
      _name           = name;
      _functionName   = functionName;

      IsGlobal    = true;

      Initialize(scope, operations);
    }

    /// <summary>
    /// Base handling copies only CanInterrupt. Tags that are not a CallbackBase leave it unchanged.
    /// </summary>
    protected virtual void ReadDataModel(Core.XmlDataModel.Tag dataModel)
    {
      CallbackBase cb = dataModel as CallbackBase;
      if (cb != null)
        CanInterrupt = cb.CanInterrupt;
    }
  }

  /// <summary>
  /// DefaultValue false keeps the (bool) cast working when the callback is invalid or throws.
  /// progressFunc is handed to the bound function unchanged.
  /// </summary>
  public class OnGenerate : Callback<Func<IUserObject, Func<int, string, bool>, bool>>
  {
        public OnGenerate(Core.Application.ApplicationAPI application) : base(application) { DefaultValue = false; UseStandardCallProcess = false; }

        public bool Invoke(IUserObject entity, Func<int, string, bool> progressFunc)
    {
      return (bool)base.Invoke(entity, progressFunc);
    }
  }

    public class OnSolve : Callback<Func<IUserSolver, Func<int, string, bool>, bool>>
  {
        public OnSolve(Core.Application.ApplicationAPI application) : base(application) { DefaultValue = false; UseStandardCallProcess = false; }

        public bool Invoke(IUserSolver solver, Func<int, string, bool> progressFunc)
    {
      return (bool)base.Invoke(solver, progressFunc);
    }
  }

  public class OnBeforeSolveAnalysis : Callback<Action<Interfaces.Analysis.IAnalysis>>
  {
        public OnBeforeSolveAnalysis(Core.Application.ApplicationAPI application) : base(application) { }

        public void Invoke(Interfaces.Analysis.IAnalysis analysis)
        {
            base.Invoke(analysis);
        }
    }

    public class OnWriteInputFile : Callback<Func<IUserSolver, string, bool>>
  {
        public OnWriteInputFile(Core.Application.ApplicationAPI application) : base(application) { DefaultValue = false; UseStandardCallProcess = false; }

        public bool Invoke(IUserSolver solver, string filename)
    {
      return (bool)base.Invoke(solver, filename);
    }
  }

  public class OnCheckResults : Callback<Func<IUserSolver, bool>>
  {
        public OnCheckResults(Core.Application.ApplicationAPI application) : base(application) { DefaultValue = false; UseStandardCallProcess = false; }

        public bool Invoke(IUserSolver solver)
    {
      return (bool)base.Invoke(solver);
    }
  }

  public class OnBeforeSolve : Callback<Action<IUserSolver>>
  {
        public OnBeforeSolve(Core.Application.ApplicationAPI application) : base(application) { }

        public void Invoke(IUserSolver solver)
        {
            base.Invoke(solver);
        }
    }


    /// <summary>
    /// The result is converted with 'as', so a return value that is not an
    /// IEnumerable&lt;double&gt; yields null, the same as the default.
    /// </summary>
    public class GetSteps : Callback<Func<IUserSolver, IEnumerable<double>>>
  {
        public GetSteps(Core.Application.ApplicationAPI application) : base(application) { DefaultValue = null; }

        public IEnumerable<double> Invoke(IUserSolver solver)
    {
      return base.Invoke(solver) as IEnumerable<double>;
    }
  }

  public class GetFiles : Callback<Func<IUserSolver, IEnumerable<string>>>
  {
        public GetFiles(Core.Application.ApplicationAPI application) : base(application) { DefaultValue = null; }

        public IEnumerable<string> Invoke(IUserSolver solver)
    {
      return base.Invoke(solver) as IEnumerable<string>;
    }
  }

  public class GetReader : Callback<Func<IUserSolver, IEnumerable<string>>>
  {
        public GetReader(Core.Application.ApplicationAPI application) : base(application) { DefaultValue = null; }

        public IEnumerable<string> Invoke(IUserSolver solver)
    {
      return base.Invoke(solver) as IEnumerable<string>;
    }
  }

  /// <summary>
  /// Runs directly, not through CBCallDelegate, and has no return value. Failures are only logged.
  /// </summary>
  public class Evaluate : Callback<Action<Interfaces.UserObject.IUserResult, Interfaces.Post.IStepInfo, Interfaces.Post.IResultCollector>>
  {
        public Evaluate(Core.Application.ApplicationAPI application) : base(application) { UseStandardCallProcess = false; }

        public void Invoke(Interfaces.UserObject.IUserResult result, Interfaces.Post.IStepInfo stepInfo, Interfaces.Post.IResultCollector collector)
    {
      base.Invoke(result, stepInfo, collector);
    }
  }

  /// <summary>
  /// DefaultValue 0 lets the (int) cast succeed on the fallback paths.
  /// </summary>
  public class GetFieldCount : Callback<Func<Interfaces.UserObject.IUserResult, int, int>>
  {
        public GetFieldCount(Core.Application.ApplicationAPI application) : base(application) { DefaultValue = 0; UseStandardCallProcess = false; }

        public int Invoke(Interfaces.UserObject.IUserResult result, int id)
    {
      return (int)base.Invoke(result, id);
    }
  }

  public class GetValue : Callback<Func<Interfaces.UserObject.IUserResult, int, IEnumerable<double>>>
  {
        public GetValue(Core.Application.ApplicationAPI application) : base(application) { DefaultValue = null; UseStandardCallProcess = false; }

        /// <summary>
        /// Bypasses InternalInvoke. It calls the typed Delegate directly, so CSharpDelegate is
        /// ignored, there is no DynamicInvoke wrapping, and errors go through SendError with no
        /// user-message handling.
        /// </summary>
        public IEnumerable<double> Invoke(Interfaces.UserObject.IUserResult result, int entityId)
    {
      object value = DefaultValue;
      if (IsValid)
      {
        IsInvokeException = false;
        try
        {
          value = Delegate.Invoke(result, entityId);
        }
        catch (System.Exception e)
        {
          SendError(e);
        }
      }
      return value as IEnumerable<double>;
    }
  }

  public class GetSetPropValue : Callback<Func<IUserObject, ISimProperty, object, object>>
  {
        public GetSetPropValue(Core.Application.ApplicationAPI application) : base(application) { }

        public object Invoke(IUserObject entity, ISimProperty prop, object value)
    {
      return base.Invoke(entity, prop, value);
    }
  }

  public class GetValues : Callback<Func<Interfaces.UserObject.IUserResult, int[], IEnumerable<double>>>
  {
        public GetValues(Core.Application.ApplicationAPI application) : base(application) { }

        public IEnumerable<double> Invoke(Interfaces.UserObject.IUserResult result, int[] entityIds)
    {
      return base.Invoke(result, entityIds) as IEnumerable<double>;
    }
  }

  public class StartEndEval : Callback<Action<Interfaces.UserObject.IUserResult, int>>
  {
        public StartEndEval(Core.Application.ApplicationAPI application) : base(application)  { UseStandardCallProcess = false; }

        public void Invoke(Interfaces.UserObject.IUserResult result, int step)
    {
      base.Invoke(result, step);
    }
  }

  /// <summary>
  /// Invalid or failing calls yield an empty string rather than null.
  /// </summary>
  public class Value2String : Callback<Func<IUserObject, ISimProperty, object, string>>
  {
        public Value2String(Core.Application.ApplicationAPI application) : base(application) { DefaultValue = ""; }

        public string Invoke(IUserObject entity, ISimProperty prop, object val)
    {
      return base.Invoke(entity, prop, val) as string;
    }
  }

  public class String2Value : Callback<Func<IUserObject, ISimProperty, string, object>>
  {
        public String2Value(Core.Application.ApplicationAPI application) : base(application) { }

        public object Invoke(IUserObject entity, ISimProperty prop, string str)
    {
      return base.Invoke(entity, prop, str);
    }
  }

  /// <summary>
  /// A missing, invalid or failing function yields false.
  /// </summary>
  public class IsValid : Callback<Func<IUserObject, ISimProperty, bool>>
  {
        public IsValid(Core.Application.ApplicationAPI application) : base(application) { DefaultValue = false; }

        public bool Invoke(IUserObject entity, ISimProperty prop)
    {
      return (bool)base.Invoke(entity, prop);
    }
  }

  public class IsVisible : Callback<Func<IUserObject, ISimProperty, bool>>
  {
        public IsVisible(Core.Application.ApplicationAPI application) : base(application) { DefaultValue = false; }

        public bool Invoke(IUserObject entity, ISimProperty prop)
    {
      return (bool)base.Invoke(entity, prop);
    }
  }

  public class OnDraw : Callback<System.Action>
  {
        public OnDraw(Core.Application.ApplicationAPI application) : base(application) { }

        public void Invoke()
        {
            base.Invoke();
        }
    }

  public class OnBodySupressStateChange : Callback<Action<uint, bool>>
  {
        public OnBodySupressStateChange(Core.Application.ApplicationAPI application) : base(application) { }

        public void Invoke(uint refId, bool state)
        {
            base.Invoke(refId, state);
        }
    }

  public class OnActivate : Callback<Action<IUserObject, ISimProperty>>
  {
        public OnActivate(Core.Application.ApplicationAPI application) : base(application) { }

        public void Invoke(IUserObject entity, ISimProperty prop)
        {
            base.Invoke(entity, prop);
        }
    }

  public class OnButtonClick : Callback<Action<IUserObject, ISimProperty, string>>
  {
        public OnButtonClick(Core.Application.ApplicationAPI application) : base(application) { }

        public void Invoke(IUserObject entity, ISimProperty prop, string buttonName)
        {
            base.Invoke(entity, prop, buttonName);
        }
    }

  public class OnActivateItem : Callback<Action<IUserObject, ISimProperty, int>>
  {
        public OnActivateItem(Core.Application.ApplicationAPI application) : base(application) { }

        public void Invoke(IUserObject entity, ISimProperty prop, int index)
        {
            base.Invoke(entity, prop, index);
        }
    }

  public class OnPropertyMigrate : Callback<Action<ISimProperty, ISimProperty>>
  {
        public OnPropertyMigrate(Core.Application.ApplicationAPI application) : base(application) { }

        public void Invoke(ISimProperty newProperty, ISimProperty oldProperty)
        {
            base.Invoke(newProperty, oldProperty);
        }
    }

  public class OnEntityMigrate : Callback<Action<IUserObject, IUserObject>>
  {
        public OnEntityMigrate(Core.Application.ApplicationAPI application) : base(application) { }

        public void Invoke(IUserObject newEntity, IUserObject oldEntity)
        {
            base.Invoke(newEntity, oldEntity);
        }
    }

  /// <summary>
  /// ReadDataModel hard-casts the tag to CallbackGetPostPreSolveCommands, so any other tag type
  /// throws InvalidCastException. It runs after resolution, so its IsValid change has the final
  /// say.
  /// </summary>
  public class GetSolveCommandsBase<T>  : Callback<Action<T, StringWriter>>
  {
        public GetSolveCommandsBase(Core.Application.ApplicationAPI application) : base(application) { }

        public void Invoke(T entity, System.IO.StringWriter stream)
        {
            base.Invoke(entity, stream);
        }

    /// <summary>
    /// Read from the data model. When true, this non-step variant switches itself off.
    /// </summary>
    public bool TimeDependent { get; private set; }
    /// <summary>
    /// Copied from the data model as is; nothing in this class reads it.
    /// </summary>
    public int  Order         { get; private set; }

    protected override void ReadDataModel(Core.XmlDataModel.Tag dataModel)
    {
      CallbackGetPostPreSolveCommands cb = (CallbackGetPostPreSolveCommands)dataModel;
      TimeDependent = cb.TimeDependent;
      Order         = cb.Order;
      // The time-dependent variant below applies the opposite test. For a given data model entry,
      // at most one of the two variants stays valid.
      if (TimeDependent)
        IsValid = false;
      
      base.ReadDataModel(dataModel);
    }
  }

    public class GetSolveCommands : GetSolveCommandsBase<IUserLoad>
    {
        public GetSolveCommands(Core.Application.ApplicationAPI application) : base(application) { }
    }

    public class GetAnalysisSolveCommands : GetSolveCommandsBase<Interfaces.Analysis.IAnalysis>
    {
        public GetAnalysisSolveCommands(Core.Application.ApplicationAPI application) : base(application) { }
    }

    /// <summary>
    /// Counterpart of GetSolveCommandsBase that also passes a step number. It stays valid only when
    /// the data model marks the entry as time dependent.
    /// </summary>
    public class GetSolveTimeDependentCommandsBase<T> : Callback<Action<T, int, System.IO.StringWriter>>
    {
        public GetSolveTimeDependentCommandsBase(Core.Application.ApplicationAPI application) : base(application) { }

        public void Invoke(T entity, int step, System.IO.StringWriter stream)
        {
            base.Invoke(entity, step, stream);
        }

        public bool TimeDependent { get; private set; }
        public int Order { get; private set; }

        protected override void ReadDataModel(Core.XmlDataModel.Tag dataModel)
        {
            CallbackGetPostPreSolveCommands cb = (CallbackGetPostPreSolveCommands)dataModel;
            TimeDependent = cb.TimeDependent;
            Order = cb.Order;
            // A non-time-dependent entry disables this variant and leaves it to
            // GetSolveCommandsBase.
            if (!TimeDependent)
                IsValid = false;

            base.ReadDataModel(dataModel);
        }
    }

    public class GetSolveTimeDependentCommands : GetSolveTimeDependentCommandsBase<IUserObject>
    {
        public GetSolveTimeDependentCommands(Core.Application.ApplicationAPI application) : base(application) { }
    }

    public class GetAnalysisSolveTimeDependentCommands : GetSolveTimeDependentCommandsBase<Interfaces.Analysis.IAnalysis>
    {
        public GetAnalysisSolveTimeDependentCommands(Core.Application.ApplicationAPI application) : base(application) { }
    }



    /// <summary>
    /// Runs directly, not through CBCallDelegate. ReadDataModel requires a CallbackGetCommands tag
    /// and a non-empty Location.
    /// </summary>
    public class GetCommands : Callback<Action<IUserLoad, Interfaces.Analysis.ISolverData, System.IO.TextWriter>>
    {
        public GetCommands(Core.Application.ApplicationAPI application) : base(application) { UseStandardCallProcess = false; }

        /// <summary>
        /// Joins the function name and Location with '@'. For example, "WriteLoad" with Location
        /// "X" gives "WriteLoad@X".
        /// </summary>
        public string Id { get { return _functionName + "@" + Location; } }

        public void Invoke(IUserLoad entity, Interfaces.Analysis.ISolverData solverData, TextWriter stream)
        {
            base.Invoke(entity, solverData, stream);
        }

        public int Order { get; private set; }
        public string Location { get; private set; }

        protected override void ReadDataModel(Core.XmlDataModel.Tag dataModel)
        {
            CallbackGetCommands cb = (CallbackGetCommands)dataModel;
            Order = cb.Order;
            Location = cb.Location;
            // An empty or missing Location invalidates the callback even if the function was
            // found.
            if (string.IsNullOrEmpty(Location))
                IsValid = false;

            base.ReadDataModel(dataModel);
        }
    }

    public class OnActiveObjectChanged : Callback<Action<Melmedex.ACT.Interfaces.DataModel.IDataModelObject, Melmedex.ACT.Interfaces.UserObject.ObjectLocationEnum>>
    {
        public OnActiveObjectChanged(Core.Application.ApplicationAPI application) : base(application) { }

        public void Invoke(Melmedex.ACT.Interfaces.DataModel.IDataModelObject activeObject, Melmedex.ACT.Interfaces.UserObject.ObjectLocationEnum activeLocation)
        {
            base.Invoke(activeObject, activeLocation);
        }

        public Core.Application.Model.ObjectIdentifier ObjectIdentifier { get; private set; }
        public ObjectTypeEnum Type { get; private set; }
        public string Name { get; private set; }

        /// <summary>
        /// IsValid ends true whether or not Initialize found the function. Invoke then reaches
        /// InternalInvoke, which returns DefaultValue when no delegate is bound.
        /// </summary>
        protected override void ReadDataModel(Core.XmlDataModel.Tag dataModel)
        {
            CallbackOnActiveObjectChange cb = (CallbackOnActiveObjectChange)dataModel;
            IsValid = false;
            Type = cb.Type;
            Name = cb.Name;
            // An Unknown type leaves ObjectIdentifier null. Any other type pairs the type with
            // Name.
            ObjectIdentifier = (Type != ObjectTypeEnum.Unknown) ? new Core.Application.Model.ObjectIdentifier(Type, Name) : null;
            IsValid = true;

            base.ReadDataModel(dataModel);
        }
    }


    public class OnSuppressedStateChanged : Callback<Action<Interfaces.UserObject.IUserObject>>
  {
        public OnSuppressedStateChanged(Core.Application.ApplicationAPI application) : base(application) { }

        public void Invoke(Interfaces.UserObject.IUserObject entity)
        {
            base.Invoke(entity);
        }
    }

  public class OnDataStateChanged : Callback<Action<Interfaces.UserObject.IUserObject>>
  {
        public OnDataStateChanged(Core.Application.ApplicationAPI application) : base(application) { }

        public void Invoke(IUserObject entity)
        {
            base.Invoke(entity);
        }
    }

  public class OnAddRemove : Callback<Action<IUserObject>>
  {
        public OnAddRemove(Core.Application.ApplicationAPI application) : base(application) { }

        public void Invoke(IUserObject entity)
        {
            base.Invoke(entity);
        }
    }

  public class OnAddRemoveProperty : Callback<Action<IUserObject, ISimProperty>>
  {
        public OnAddRemoveProperty(Core.Application.ApplicationAPI application) : base(application) { }

        public void Invoke(IUserObject entity, ISimProperty property)
        {
            base.Invoke(entity, property);
        }
    }

    public class OnShowHide : Callback<Action<IUserObject>>
  {
        public OnShowHide(Core.Application.ApplicationAPI application) : base(application) { }

        public void Invoke(IUserObject entity)
        {
            base.Invoke(entity);
        }
    }

  public class OnShowHideProp : Callback<Action<IUserObject, ISimProperty>>
  {
        public OnShowHideProp(Core.Application.ApplicationAPI application) : base(application) { }

        public void Invoke(IUserObject entity, ISimProperty prop)
        {
            base.Invoke(entity, prop);
        }
    }

  /// <summary>
  /// An invalid or failing callback returns false, so the add check answers no.
  /// </summary>
  public class CanAdd : Callback<Func<Interfaces.DataModel.IDataModelObject, string, bool>>
  {
        public CanAdd(Core.Application.ApplicationAPI application) : base(application) { DefaultValue = false; }

        public bool Invoke(Interfaces.DataModel.IDataModelObject parent, string objectName)
        {
            return (bool)base.Invoke(parent, objectName);
        }
    }

  /// <summary>
  /// As with CanAdd, a missing or failing function makes the check return false.
  /// </summary>
  public class CanRemove : Callback<Func<IUserObject, bool>>
  {
        public CanRemove(Core.Application.ApplicationAPI application) : base(application) { DefaultValue = false; }

        public bool Invoke(IUserObject entity)
        {
            return (bool)base.Invoke(entity);
        }
    }

    public class CanDuplicate : Callback<Func<IUserObject, Interfaces.DataModel.IDataModelObject, bool>>
    {
        public CanDuplicate(Core.Application.ApplicationAPI application) : base(application) { DefaultValue = false; }

        public bool Invoke(IUserObject entity, Interfaces.DataModel.IDataModelObject parent)
        {
            return (bool)base.Invoke(entity, parent);
        }
    }

  public class IsValidLocation : Callback<Func<IUserObject, bool>>
  {
        public IsValidLocation(Core.Application.ApplicationAPI application) : base(application) { DefaultValue = false; }

        public bool Invoke(IUserObject entity)
        {
            return (bool)base.Invoke(entity);
        }
    }

    /// <summary>
    /// Returns null when invalid, failing, or when the bound function's result is not an
    /// IEnumerable&lt;double&gt;.
    /// </summary>
    public class GetNodeValues : Callback<Func<IUserLoad, int[], IEnumerable<double>>>
    {
        public GetNodeValues(Core.Application.ApplicationAPI application) : base(application) { DefaultValue = null; }

        public IEnumerable<double> Invoke(IUserLoad load, int[] nodeIds)
        {
            return base.Invoke(load, nodeIds) as IEnumerable<double>;
        }
    }
}
