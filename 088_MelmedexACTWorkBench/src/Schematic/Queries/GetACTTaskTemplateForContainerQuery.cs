using System.CodeDom.Compiler;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Scripting;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using IExec = Melmedex.Core.IExecutionContext;

using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
  /// <summary>
  /// This query obtains the ACT task for the supplied component container
  /// </summary>
  [Query("GetACTTaskTemplateForContainer", Namespace = "ACT")]
  public class GetACTTaskTemplateForContainerQuery : IQuery
  {
    private const string GeneratorName = "Melmedex.Core.CodeGeneration";
    private const string GeneratorVersion = "0.0";

    /// <summary>
    /// The task container's reference
    /// </summary>
    [Parameter]
    public DataContainerReference Container;

    /// <summary>
    /// The task defintion
    /// </summary>
    [Parameter(IsReturnValue = true)]
    public Output<object> TaskTemplate;

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public bool _IsArgListProcessed_;

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    private List<string> _argumentsList_;

    /// <summary>
    /// Initialize all member variables
    /// </summary>
    public GetACTTaskTemplateForContainerQuery()
    {
    }

    /// <summary>
    /// This query executor obtains the user task template for the supplied component container
    /// </summary>
    /// <param name="context">
    /// Execution context
    /// </param>
    public void Execute(IQueryContext context)
    {
      var masterTaskRef = GetMasterComponentForContainerQuery.InvokeAndWait(this.Container);

      if (masterTaskRef == null)
      {
        TaskTemplate.Set(null);

        return;
      }

      DataReference templateRef = null;
      using (((IReadLockContainer)context).ContainerReadLock(masterTaskRef.Container))
      {
        templateRef = (DataReference)(context as IExec).Project.GetProperty(masterTaskRef, "Template");
      }

      UserTaskTemplate targetTaskTemplate = (UserTaskTemplate)GetACTTaskTemplateForComponentTemplateQuery.
        InvokeAndWait(templateRef);
      TaskTemplate.Set(targetTaskTemplate);
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public static Output<object> InvokeAsync(IQueryContext context, DataContainerReference Container)
    {
      var query = Create(Container);
      context.InvokeAsync(query);
      return query.TaskTemplate;
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public static object InvokeAndWait(IQueryContext context, DataContainerReference Container)
    {
      var query = Create(Container);
      var configuration = new InvokeConfiguration();
      configuration.WillBeWaitedFor = true;
      context.InvokeAsync(configuration, query).Wait();
      return query.TaskTemplate.Get();
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public static Output<object> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
    {
      var query = Create(Container);
      context.InvokeAsync(progressMonitor, query);
      return query.TaskTemplate;
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public static object InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
    {
      var query = Create(Container);
      var configuration = new InvokeConfiguration();
      configuration.WillBeWaitedFor = true;
      configuration.ProgressMonitor = progressMonitor;
      context.InvokeAsync(configuration, query).Wait();
      return query.TaskTemplate.Get();
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public static Output<object> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
    {
      var query = Create(Container);
      context.InvokeAsync(invokeConfiguration, query);
      return query.TaskTemplate;
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public static object InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
    {
      var query = Create(Container);
      var configuration = invokeConfiguration.Clone();
      configuration.WillBeWaitedFor = true;
      context.InvokeAsync(configuration, query).Wait();
      return query.TaskTemplate.Get();
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public static Output<object> InvokeAsync(DataContainerReference Container)
    {
      return InvokeAsync(CurrentContext.AsQueryContext, Container);
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public static object InvokeAndWait(DataContainerReference Container)
    {
      return InvokeAndWait(CurrentContext.AsQueryContext, Container);
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public static Output<object> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
    {
      return InvokeAsync(CurrentContext.AsQueryContext, invokeConfiguration, Container);
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public static object InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
    {
      return InvokeAndWait(CurrentContext.AsQueryContext, invokeConfiguration, Container);
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public static GetACTTaskTemplateForContainerQuery Create()
    {
      return new GetACTTaskTemplateForContainerQuery();
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public static GetACTTaskTemplateForContainerQuery Create(DataContainerReference Container)
    {
      var query = new GetACTTaskTemplateForContainerQuery();
      query.SetContainer(Container);
      query.SetTaskTemplate(new Output<object>());
      return query;
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public GetACTTaskTemplateForContainerQuery SetContainer(DataContainerReference new_Container)
    {
      Container = new_Container;
      _arguments_.Add("Container");
      return this;
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public GetACTTaskTemplateForContainerQuery SetTaskTemplate(Output<object> new_TaskTemplate)
    {
      TaskTemplate = new_TaskTemplate;
      _arguments_.Add("TaskTemplate");
      return this;
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public object InvokeAndWait(IQueryContext context)
    {
      EnsureTaskTemplateOutput();
      context.InvokeAsync(this).Wait();
      return TaskTemplate.Get();
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public Output<object> InvokeAsync(IQueryContext context)
    {
      EnsureTaskTemplateOutput();
      context.InvokeAsync(this);
      return TaskTemplate;
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public object InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
    {
      EnsureTaskTemplateOutput();
      context.InvokeAsync(progressMonitor, this).Wait();
      return TaskTemplate.Get();
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public Output<object> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
    {
      EnsureTaskTemplateOutput();
      context.InvokeAsync(progressMonitor, this);
      return TaskTemplate;
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public IEnumerable<string> _SpecifiedArguments_
    {
      get { return _argumentsList_; }
      set { _argumentsList_ = new List<string>(value); }
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public static string _GetDocumentation_(string paramName)
    {
      if (paramName.Length == 0)
      {
        return "<summary>\r\n  This query obtains the ACT task for the supplied component container\r\n </summary>";
      }
      if (paramName == "Container")
      {
        return "The task container's reference";
      }
      if (paramName == "TaskTemplate")
      {
        return "The task defintion";
      }
      return null;
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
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

    private void EnsureTaskTemplateOutput()
    {
      if (ReferenceEquals(TaskTemplate, null))
      {
        SetTaskTemplate(new Output<object>());
      }
    }
  }
}
