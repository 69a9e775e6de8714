/*
 * Reports the state of a result component. Execute turns the optional DefaultState dictionary into
 * a fallback state and resolves the container's result data reference. It then computes the
 * component state and stores it, with a quick-help id, in the State output. The static InvokeAsync
 * and InvokeAndWait overloads build a new query through the two-argument Create and dispatch it on
 * a given context or on the current one. The waiting variants block, then read the output. Each
 * Set method records its parameter name in a shared argument list, which _SpecifiedArguments_
 * exposes and can replace.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.AQWA.Commands.HelperClasses;

namespace Melmedex.AQWA.Commands
{
  /// <summary>
  ///  Get the current state of the Result component
  /// </summary>
  [Query("GetResultsState", Namespace= "AQWA", Exposure = ExposureLevel.Public)]
  public class GetResultsState : IQuery
  {
      /// <summary>
      /// Container selects the data container whose result object is looked up, and Execute also
      /// passes its BaseName when choosing the quick-help id.
      /// </summary>
      [Parameter]
      public DataContainerReference Container;

      /// <summary>
      ///  results state.
      /// </summary>
      [Parameter(IsOptional=true, IsReturnValue=true)]
      public Output<ComponentState> State;

      /// <summary>
      /// Only the "State" key of this dictionary is read; other entries are ignored.
      /// </summary>
      [Parameter(IsOptional=true)]
      public Dictionary<string, object> DefaultState;

      public bool _IsArgListProcessed_;

    public void Execute(IQueryContext context)
    {
      // DefaultState may hold a "State" entry of type State; a null dictionary or a missing key gives
      // the type's default value, and another type throws here, before any result lookup happens.
      object defaultStateValue;
      Melmedex.ProjectSchematic.State defaultState = DefaultState != null && DefaultState.TryGetValue("State", out defaultStateValue)
        ? (Melmedex.ProjectSchematic.State)defaultStateValue
        : default(Melmedex.ProjectSchematic.State);
      // The result reference is resolved before the State check, so this lookup runs even when the
      // caller asked for no output.
      DataReference resultReference = ContainerHelper.GetResultObjectDataReference(context, Container);
      if (State != null)
      {
        Melmedex.ProjectSchematic.State componentState = StateHelper.ComputeComponentState(context, resultReference, defaultState);
        // The quick-help id depends on both the container's base name and the computed state, so
        // the same container can get different ids as its state changes.
        string quickHelpId = CoreAddin.SystemHandler.GetQuickHelpId(Container.BaseName, componentState);
        // State was checked for null above, so here the output is always written when this branch
        // runs.
        Output.SetIfNotNull(State, new ComponentState(componentState, quickHelpId));
      }
    }

    public static Output<ComponentState> InvokeAsync(IQueryContext context, DataContainerReference Container, Dictionary<string, object> DefaultState)
    {
      // Create always attaches a fresh Output, so the returned handle is the one Execute fills.
      // Because nothing waits here, the value may not be set yet when this method returns.
      var query = Create(Container, DefaultState);
      context.InvokeAsync((IQuery)query);
      return query.State;
    }

    public static ComponentState InvokeAndWait(IQueryContext context, DataContainerReference Container, Dictionary<string, object> DefaultState)
    {
      var query = Create(Container, DefaultState);
      // Wait must finish before Get, so that Execute has written the output by the time it is
      // read.
      context.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true}, (IQuery)query).Wait();
      return query.State.Get();
    }

    public static Output<ComponentState> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, Dictionary<string, object> DefaultState)
    {
      var query = Create(Container, DefaultState);
      context.InvokeAsync(progressMonitor, (IQuery)query);
      return query.State;
    }

    public static ComponentState InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, Dictionary<string, object> DefaultState)
    {
      var query = Create(Container, DefaultState);
      context.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true, ProgressMonitor = progressMonitor }, (IQuery)query).Wait();
      return query.State.Get();
    }
    public static Output<ComponentState> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, Dictionary<string, object> DefaultState)
    {
      var query = Create(Container, DefaultState);
      context.InvokeAsync(invokeConfiguration, (IQuery)query);
      return query.State;
    }

    public static ComponentState InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, Dictionary<string, object> DefaultState)
    {
      var query = Create(Container, DefaultState);
      // The configuration is cloned so that forcing WillBeWaitedFor to true does not change the
      // caller's object.
      invokeConfiguration = invokeConfiguration.Clone();
      invokeConfiguration.WillBeWaitedFor = true;
      context.InvokeAsync(invokeConfiguration, (IQuery)query).Wait();
      return query.State.Get();
    }
    public static Output<ComponentState> InvokeAsync(DataContainerReference Container, Dictionary<string, object> DefaultState)
    {
      var query = Create(Container, DefaultState);
      // Uses the ambient query context from CurrentContext instead of a context passed by the
      // caller.
      CurrentContext.AsQueryContext.InvokeAsync((IQuery)query);
      return query.State;
    }

    public static ComponentState InvokeAndWait(DataContainerReference Container, Dictionary<string, object> DefaultState)
    {
      var query = Create(Container, DefaultState);
      CurrentContext.AsQueryContext.InvokeAsync(new InvokeConfiguration { WillBeWaitedFor = true}, (IQuery)query).Wait();
      return query.State.Get();
    }

    public static Output<ComponentState> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, Dictionary<string, object> DefaultState)
    {
      var query = Create(Container, DefaultState);
      CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, (IQuery)query);
      return query.State;
    }

    public static ComponentState InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, Dictionary<string, object> DefaultState)
    {
      var query = Create(Container, DefaultState);
      invokeConfiguration = invokeConfiguration.Clone();
      invokeConfiguration.WillBeWaitedFor = true;
      CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, (IQuery)query).Wait();
      return query.State.Get();
    }
    public static GetResultsState Create()
    {
      return new GetResultsState();
    }

    public static GetResultsState Create(DataContainerReference Container)
    {
      return new GetResultsState()
          .SetContainer(Container);
    }

    public static GetResultsState Create(DataContainerReference Container, Dictionary<string, object> DefaultState)
    {
      // This overload sets State, which the static invoke methods rely on. The one-argument
      // overload and the no-argument overload leave State null.
      return new GetResultsState()
          .SetContainer(Container)
          .SetState(new Output<ComponentState>())
          .SetDefaultState(DefaultState);
    }
    public GetResultsState SetContainer(DataContainerReference new_Container)
    {
      Container = new_Container;
      // Each call appends the name, so calling a setter twice lists that name twice.
      _arguments_.Add("Container");
      return this;
    }

    public GetResultsState SetState(Output<ComponentState> new_State)
    {
      State = new_State;
      _arguments_.Add("State");
      return this;
    }

    public GetResultsState SetDefaultState(Dictionary<string, object> new_DefaultState)
    {
      DefaultState = new_DefaultState;
      _arguments_.Add("DefaultState");
      return this;
    }
    public ComponentState InvokeAndWait(IQueryContext context)
    {
      // An output the caller already set is kept and filled, and one is created only when it is
      // missing.
      if (State == null)
      {
        SetState(new Output<ComponentState>());
      }
      // Unlike the static InvokeAndWait overloads, this dispatch passes no configuration marking
      // the call as waited for.
      context.InvokeAsync((IQuery)this).Wait();
      return State.Get();
    }

    public Output<ComponentState> InvokeAsync(IQueryContext context)
    {
      if (State == null)
      {
        SetState(new Output<ComponentState>());
      }
      context.InvokeAsync((IQuery)this);
      return State;
    }

    public ComponentState InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
    {
      if (State == null)
      {
        SetState(new Output<ComponentState>());
      }
      context.InvokeAsync(progressMonitor, (IQuery)this).Wait();
      return State.Get();
    }

    public Output<ComponentState> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
    {
      if (State == null)
      {
        SetState(new Output<ComponentState>());
      }
      context.InvokeAsync(progressMonitor, (IQuery)this);
      return State;
    }

    /// <summary>
    /// Backing list for the names of assigned parameters. The _arguments_ property creates it on
    /// first use, and the _SpecifiedArguments_ setter replaces it.
    /// </summary>
    private List<string> _argumentsList_;

    public IEnumerable<string> _SpecifiedArguments_
    {
      get {
        // Returns null until a Set method or this property's setter has created the list.
        return _argumentsList_;
      }
      set {
        // The sequence is copied into a new list, so later changes to the source do not affect it.
        // A null value makes the List constructor throw.
        _argumentsList_ =  new List<string>(value);
      }
    }

    /// <summary>
    /// An empty name returns the query's own summary, while the listed parameter names are matched
    /// exactly. Any other name gives null, and a null name throws when Length is read.
    /// </summary>
    public static string _GetDocumentation_(String paramName)
    {
      if (paramName.Length == 0)
      {
        return 
"<summary>\r\n Get the current state of the Result component\r\n </summary>";
      }
      if (paramName == "Container")
      {
        return 
@"";
      }
      if (paramName == "State")
      {
        return 
@"results state.";
      }
      if (paramName == "DefaultState")
      {
        return 
@"";
      }
      return null;
    }
    private List<string> _arguments_ {
      get {
        // Created on first use, so the Set methods can always append to it.
        if (_argumentsList_ == null)
        {
          _argumentsList_ = new List<string>();
        }
        return _argumentsList_;
      }
    }
  }
}
