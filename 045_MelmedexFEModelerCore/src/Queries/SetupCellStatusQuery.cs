using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.FEModeler.Core.DataModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.ProgressMonitoring;
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace Melmedex.FEModeler.Core.Queries
{
  /// <summary>
  /// This query computes the state of the FE container passed in parameter.
  /// </summary>
  /// <param name="Container">The container which state must be calculated.</param>
  /// <param name="DefaultState">The default state hint deduced by the Framework.</param>
  /// <param name="State">The result state</param>
  [Query("SetupCellStatus", Namespace = "FEModeler", Exposure = ExposureLevel.Private)]
  public class SetupCellStatusQuery : IQuery
  {
    [Parameter]
    public DataContainerReference Container;

    [Parameter(IsOptional = true)]
    public ComponentState DefaultState;

    [Parameter(IsOptional = true, IsReturnValue = true)]
    public Output<ComponentState> State;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public bool _IsArgListProcessed_;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private List<string> _argumentsList_;

    /// <summary>
    /// Executes the query.
    /// </summary>
    /// <param name="context">The context containing the data the query will operate on.</param>
    public void Execute(IQueryContext context)
    {
      //Don't compute cell state if we don't need it...
      if (State == null || DefaultState == null) return;

      string customHelpId = CellQuickHelpIdHelper.Retrieve(context, Container, DefaultState);

      if (string.IsNullOrEmpty(customHelpId))
      {
        customHelpId = DefaultState.ComponentQuickHelpId;
      }

      SetState(context, new ComponentState(DefaultState.State, customHelpId));

      var feModel = Addin.GetFEMInternalModel(context, Container);

      var importationStatus = DataModelHelper.GetProperty<ImportationStatus>(context, feModel, "UserFileImported");

      var model = Addin.GetFEMModel(context, Container);

      if (DataModelHelper.TryBind<ModelObject>(context, model).InputMeshes.Count == 0)
      {
        SetState(context, new ComponentState(Melmedex.ProjectSchematic.State.Refresh, customHelpId));
        return;
      }

      if (importationStatus == ImportationStatus.NotYetImported ||
         importationStatus == ImportationStatus.ErrorOccured)
      {
        SetState(context, new ComponentState(Melmedex.ProjectSchematic.State.Unavailable, customHelpId));
        return;
      }
      else if (importationStatus == ImportationStatus.CannotImport)
      {
        SetState(context, new ComponentState(Melmedex.ProjectSchematic.State.Error, customHelpId));
        return;
      }

      var isUpToDate = DataModelHelper.GetProperty<bool>(context, feModel, "EditRequired");

      if (isUpToDate)
      {
        //If edit is required, state must be refresh regardless of other factors
        SetState(context, new ComponentState(Melmedex.ProjectSchematic.State.Refresh, customHelpId));
      }
    }

    /// <summary>
    /// Sets the result state of the query.
    /// </summary>
    /// <param name="context">The context for the query.</param>
    /// <param name="newCellState">The computed state detailed by the query.</param>
    private void SetState(IQueryContext context, ComponentState newCellState)
    {
      var feModel = Addin.GetFEMInternalModel(context, Container);

      var feCell = DataModelHelper.TryBind<InternalModelObject>(context, feModel);
      feCell.State = newCellState;

      Output.SetIfNotNull(State, newCellState);
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<ComponentState> InvokeAsync(IQueryContext context, DataContainerReference Container, ComponentState DefaultState)
    {
      var query = Create(Container, DefaultState);
      context.InvokeAsync(query);
      return query.State;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static ComponentState InvokeAndWait(IQueryContext context, DataContainerReference Container, ComponentState DefaultState)
    {
      var query = Create(Container, DefaultState);
      var configuration = new InvokeConfiguration();
      configuration.WillBeWaitedFor = true;
      context.InvokeAsync(configuration, query).Wait();
      return query.State.Get();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<ComponentState> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, ComponentState DefaultState)
    {
      var query = Create(Container, DefaultState);
      context.InvokeAsync(progressMonitor, query);
      return query.State;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static ComponentState InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, ComponentState DefaultState)
    {
      var query = Create(Container, DefaultState);
      var configuration = new InvokeConfiguration();
      configuration.WillBeWaitedFor = true;
      configuration.ProgressMonitor = progressMonitor;
      context.InvokeAsync(configuration, query).Wait();
      return query.State.Get();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<ComponentState> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, ComponentState DefaultState)
    {
      var query = Create(Container, DefaultState);
      context.InvokeAsync(invokeConfiguration, query);
      return query.State;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static ComponentState InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, ComponentState DefaultState)
    {
      var query = Create(Container, DefaultState);
      var configuration = invokeConfiguration.Clone();
      configuration.WillBeWaitedFor = true;
      context.InvokeAsync(configuration, query).Wait();
      return query.State.Get();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<ComponentState> InvokeAsync(DataContainerReference Container, ComponentState DefaultState)
    {
      return InvokeAsync(CurrentContext.AsQueryContext, Container, DefaultState);
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static ComponentState InvokeAndWait(DataContainerReference Container, ComponentState DefaultState)
    {
      return InvokeAndWait(CurrentContext.AsQueryContext, Container, DefaultState);
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<ComponentState> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, ComponentState DefaultState)
    {
      return InvokeAsync(CurrentContext.AsQueryContext, invokeConfiguration, Container, DefaultState);
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static ComponentState InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, ComponentState DefaultState)
    {
      return InvokeAndWait(CurrentContext.AsQueryContext, invokeConfiguration, Container, DefaultState);
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static SetupCellStatusQuery Create()
    {
      return new SetupCellStatusQuery();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static SetupCellStatusQuery Create(DataContainerReference Container)
    {
      return new SetupCellStatusQuery().SetContainer(Container);
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static SetupCellStatusQuery Create(DataContainerReference Container, ComponentState DefaultState)
    {
      return new SetupCellStatusQuery().SetContainer(Container).SetDefaultState(DefaultState).SetState(new Output<ComponentState>());
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public SetupCellStatusQuery SetContainer(DataContainerReference new_Container)
    {
      Container = new_Container;
      _arguments_.Add("Container");
      return this;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public SetupCellStatusQuery SetDefaultState(ComponentState new_DefaultState)
    {
      DefaultState = new_DefaultState;
      _arguments_.Add("DefaultState");
      return this;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public SetupCellStatusQuery SetState(Output<ComponentState> new_State)
    {
      State = new_State;
      _arguments_.Add("State");
      return this;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public ComponentState InvokeAndWait(IQueryContext context)
    {
      if (State == null) SetState(new Output<ComponentState>());
      context.InvokeAsync(this).Wait();
      return State.Get();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public Output<ComponentState> InvokeAsync(IQueryContext context)
    {
      if (State == null) SetState(new Output<ComponentState>());
      context.InvokeAsync(this);
      return State;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public ComponentState InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
    {
      if (State == null) SetState(new Output<ComponentState>());
      context.InvokeAsync(progressMonitor, this).Wait();
      return State.Get();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public Output<ComponentState> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
    {
      if (State == null) SetState(new Output<ComponentState>());
      context.InvokeAsync(progressMonitor, this);
      return State;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public IEnumerable<string> _SpecifiedArguments_
    {
      get { return _argumentsList_; }
      set { _argumentsList_ = new List<string>(value); }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static string _GetDocumentation_(string paramName)
    {
      if (paramName.Length == 0)
        return "<summary>\r\n This query computes the state of the FE container passed in parameter.\r\n </summary>";
      if (paramName == "Container")
        return "The container which state must be calculated.";
      if (paramName == "DefaultState")
        return "The default state hint deduced by the Framework.";
      if (paramName == "State")
        return "The result state";
      return null;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private List<string> _arguments_
    {
      get
      {
        if (_argumentsList_ == null)
        {
          _argumentsList_ = new List<string>();
        }
        return _argumentsList_;
      }
    }
  }
}
