using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
    internal class DesignXplorerQueryHelper
    {
        internal static List<DataObjectContainer> GetContainers(IQueryContext context)
        {
            List<DataObjectContainer> containers = new List<DataObjectContainer>();
            if (context != null)
            {
                foreach (Melmedex.Core.DataModel.ProjectSystem.DataContainerReference containerRef in context.Project.GetContainers())
                {
                    if (containerRef.IsParametricDXModelContainer(context))
                    {
                        using (context.ContainerReadLock(containerRef))
                            containers.Add(context.Project.GetContainerObject(containerRef, "DesignXplorer_MagicKey") as DataObjectContainer);
                    }
                }
            }
            return containers;
        }

    }
}

namespace Melmedex.DesignXplorer.Queries
{
  [DataContainerMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:RomBuilder", "ContainsApprovedGeneratedData")]
  [DataContainerMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:DOE", "ContainsApprovedGeneratedData")]
  [DataContainerMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface", "ContainsApprovedGeneratedData")]
  [DataContainerMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:ReducedOrderModel", "ContainsApprovedGeneratedData")]
  [Query("ContainsApprovedGeneratedData", Namespace = "Parameters")]
  [DataContainerMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization", "ContainsApprovedGeneratedData")]
  [DataContainerMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Correlation", "ContainsApprovedGeneratedData")]
  [DataContainerMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:SixSigma", "ContainsApprovedGeneratedData")]
  public class ContainsApprovedGeneratedDataQuery : IQuery
  {
    [Parameter]
    public DataContainerReference Container;

    [Parameter(IsReturnValue = true)]
    public Output<bool> State;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public bool _IsArgListProcessed_;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private List<string> _argumentsList_;

    #region QueryManager Implementation

    #region IQuery Members

    public void Execute(IQueryContext context)
    {
      State.SetIfNotNull(false);
      if (Container == null)
        return;

      ModelContainer modelContainer;
      using (context.ContainerReadLock(Container))
        modelContainer = context.Project.GetContainerObject(Container, "DesignXplorer_MagicKey")
          as ModelContainer;

      if (modelContainer == null || modelContainer.FailedToLoad)
        return;

      DataReference modelDataRef = Melmedex.DesignXplorer.Commands.Addin.GetMetaModelFromContainer(context, Container);
      if (modelDataRef == null)
        return;

      ModelDataObject modelDataObject = context.Project.TryBind<ModelDataObject>(modelDataRef);
      if (modelDataObject == null)
        return;

      bool hasApproved = false;

      ModelDataObject parentDataObject = modelDataObject.Parent;
      while (parentDataObject != null && !hasApproved)
      {
        hasApproved = parentDataObject.State.WarningReason(WarningReasons.GeneratedDataApproved);
        parentDataObject = parentDataObject.Parent;
      }
      if (!hasApproved)
      {
        DesignPointsDataTransferDataObject dataTransfer;
        foreach (DataReference source in Melmedex.DesignXplorer.Commands.Addin.GetSourceEntities(context, Container, "DesignPointsDataTransfer"))
        {
          dataTransfer = context.Project.TryBind<DesignPointsDataTransferDataObject>(source);
          if (dataTransfer != null && dataTransfer.Model != null)
          {
            parentDataObject = context.Project.TryBind<ModelDataObject>(dataTransfer.Model);
            if (parentDataObject != null)
            {
              hasApproved = parentDataObject.State.WarningReason(WarningReasons.GeneratedDataApproved);
              if (hasApproved)
                break;

            }
          }


        }
      }

      if (!hasApproved)
        hasApproved = modelDataObject.HasDPsApproved(context);

      State.SetIfNotNull(hasApproved);
    }

    #endregion
    #endregion

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<bool> InvokeAsync(IQueryContext context, DataContainerReference Container)
    {
      ContainsApprovedGeneratedDataQuery query = new ContainsApprovedGeneratedDataQuery();
      query.SetContainer(Container);
      Output<bool> state = new Output<bool>();
      query.SetState(state);
      context.InvokeAsync((IQuery)query);
      return state;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static bool InvokeAndWait(IQueryContext context, DataContainerReference Container)
    {
      ContainsApprovedGeneratedDataQuery query = new ContainsApprovedGeneratedDataQuery();
      query.SetContainer(Container);
      Output<bool> state = new Output<bool>();
      query.SetState(state);
      InvokeConfiguration configuration = new InvokeConfiguration();
      configuration.WillBeWaitedFor = true;
      context.InvokeAsync(configuration, (IQuery)query).Wait();
      return state.Get();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<bool> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
    {
      ContainsApprovedGeneratedDataQuery query = new ContainsApprovedGeneratedDataQuery();
      query.SetContainer(Container);
      Output<bool> state = new Output<bool>();
      query.SetState(state);
      context.InvokeAsync(progressMonitor, (IQuery)query);
      return state;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static bool InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
    {
      ContainsApprovedGeneratedDataQuery query = new ContainsApprovedGeneratedDataQuery();
      query.SetContainer(Container);
      Output<bool> state = new Output<bool>();
      query.SetState(state);
      InvokeConfiguration configuration = new InvokeConfiguration();
      configuration.WillBeWaitedFor = true;
      configuration.ProgressMonitor = progressMonitor;
      context.InvokeAsync(configuration, (IQuery)query).Wait();
      return state.Get();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<bool> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
    {
      ContainsApprovedGeneratedDataQuery query = new ContainsApprovedGeneratedDataQuery();
      query.SetContainer(Container);
      Output<bool> state = new Output<bool>();
      query.SetState(state);
      context.InvokeAsync(invokeConfiguration, (IQuery)query);
      return state;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static bool InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
    {
      ContainsApprovedGeneratedDataQuery query = new ContainsApprovedGeneratedDataQuery();
      query.SetContainer(Container);
      Output<bool> state = new Output<bool>();
      query.SetState(state);
      invokeConfiguration = invokeConfiguration.Clone();
      invokeConfiguration.WillBeWaitedFor = true;
      context.InvokeAsync(invokeConfiguration, (IQuery)query).Wait();
      return state.Get();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<bool> InvokeAsync(DataContainerReference Container)
    {
      ContainsApprovedGeneratedDataQuery query = new ContainsApprovedGeneratedDataQuery();
      query.SetContainer(Container);
      Output<bool> state = new Output<bool>();
      query.SetState(state);
      CurrentContext.AsQueryContext.InvokeAsync((IQuery)query);
      return state;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static bool InvokeAndWait(DataContainerReference Container)
    {
      ContainsApprovedGeneratedDataQuery query = new ContainsApprovedGeneratedDataQuery();
      query.SetContainer(Container);
      Output<bool> state = new Output<bool>();
      query.SetState(state);
      InvokeConfiguration configuration = new InvokeConfiguration();
      configuration.WillBeWaitedFor = true;
      CurrentContext.AsQueryContext.InvokeAsync(configuration, (IQuery)query).Wait();
      return state.Get();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<bool> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
    {
      ContainsApprovedGeneratedDataQuery query = new ContainsApprovedGeneratedDataQuery();
      query.SetContainer(Container);
      Output<bool> state = new Output<bool>();
      query.SetState(state);
      CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, (IQuery)query);
      return state;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static bool InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
    {
      ContainsApprovedGeneratedDataQuery query = new ContainsApprovedGeneratedDataQuery();
      query.SetContainer(Container);
      Output<bool> state = new Output<bool>();
      query.SetState(state);
      invokeConfiguration = invokeConfiguration.Clone();
      invokeConfiguration.WillBeWaitedFor = true;
      CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, (IQuery)query).Wait();
      return state.Get();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static ContainsApprovedGeneratedDataQuery Create()
    {
      return new ContainsApprovedGeneratedDataQuery();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static ContainsApprovedGeneratedDataQuery Create(DataContainerReference Container)
    {
      ContainsApprovedGeneratedDataQuery query = new ContainsApprovedGeneratedDataQuery();
      query.SetContainer(Container);
      Output<bool> state = new Output<bool>();
      query.SetState(state);
      return query;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public ContainsApprovedGeneratedDataQuery SetContainer(DataContainerReference new_Container)
    {
      Container = new_Container;
      _arguments_.Add("Container");
      return this;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public ContainsApprovedGeneratedDataQuery SetState(Output<bool> new_State)
    {
      State = new_State;
      _arguments_.Add("State");
      return this;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public bool InvokeAndWait(IQueryContext context)
    {
      if (State == null)
        SetState(new Output<bool>());
      context.InvokeAsync((IQuery)this).Wait();
      return State.Get();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public Output<bool> InvokeAsync(IQueryContext context)
    {
      if (State == null)
        SetState(new Output<bool>());
      context.InvokeAsync((IQuery)this);
      return State;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public bool InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
    {
      if (State == null)
        SetState(new Output<bool>());
      context.InvokeAsync(progressMonitor, (IQuery)this).Wait();
      return State.Get();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public Output<bool> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
    {
      if (State == null)
        SetState(new Output<bool>());
      context.InvokeAsync(progressMonitor, (IQuery)this);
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
        return "<summary>\r\n Return true if the component contains approved generated data (that may include non-parametric changes)\r\n </summary> \r\n <example>\r\n <para>\r\n The following example shows how the user can know if the component contains approved generated data.\r\n </para>\r\n <code>\r\n     system1 = GetSystem(Name=\"RSO\")\r\n     designofExperiment1 = system1.GetContainer(ComponentName=\"Design of Experiment\")\r\n     state = designofExperiment1.ContainsApprovedGeneratedData()\r\n </code>\r\n </example>";
      if (paramName == "Container")
        return "";
      if (paramName == "State")
        return "Result of the query telling if the entity contains approved generated data.";
      return null;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private List<string> _arguments_
    {
      get
      {
        if (_argumentsList_ == null)
          _argumentsList_ = new List<string>();
        return _argumentsList_;
      }
    }
  }
}
