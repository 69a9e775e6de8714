using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;

using Melmedex.ACT.Interfaces.UserObject;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
  /// <summary>
  /// This query obtains the ACT task template for the supplied component template
  /// </summary>
  [Query("GetACTTaskTemplateForComponentTemplate", Namespace = "ACT")]
  public class GetACTTaskTemplateForComponentTemplateQuery : IQuery
  {
    private const string GeneratorName = "Melmedex.Core.CodeGeneration";
    private const string GeneratorVersion = "0.0";

    /// <summary>
    /// The component template's reference
    /// </summary>
    [Parameter]
    public DataReference ComponentTemplate;

    /// <summary>
    /// The task template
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
    public GetACTTaskTemplateForComponentTemplateQuery()
    {
    }

    /// <summary>
    /// This query executor obtains the ACT task definition for the supplied component template
    /// </summary>
    /// <param name="context">
    /// Execution context
    /// </param>
    public void Execute(IQueryContext context)
    {
      IUserObject taskTemplateObject = null;

      var targetTaskTemplates = Addin.SchematicManager.
        GetACTTaskTemplates().Where(taskTemplate => ((Melmedex.Core.Addins.ComponentTemplateRecord)taskTemplate.InternalObject).Name ==
          this.ComponentTemplate.Name);

      if ((targetTaskTemplates != null) && (targetTaskTemplates.Count() > 0))
      {
        taskTemplateObject = targetTaskTemplates.First().UserEntity;
      }

      TaskTemplate.Set(taskTemplateObject);
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public static Output<object> InvokeAsync(IQueryContext context, DataReference ComponentTemplate)
    {
      var query = Create(ComponentTemplate);
      context.InvokeAsync(query);
      return query.TaskTemplate;
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public static object InvokeAndWait(IQueryContext context, DataReference ComponentTemplate)
    {
      var query = Create(ComponentTemplate);
      var configuration = new InvokeConfiguration();
      configuration.WillBeWaitedFor = true;
      context.InvokeAsync(configuration, query).Wait();
      return query.TaskTemplate.Get();
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public static Output<object> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataReference ComponentTemplate)
    {
      var query = Create(ComponentTemplate);
      context.InvokeAsync(progressMonitor, query);
      return query.TaskTemplate;
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public static object InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataReference ComponentTemplate)
    {
      var query = Create(ComponentTemplate);
      var configuration = new InvokeConfiguration();
      configuration.WillBeWaitedFor = true;
      configuration.ProgressMonitor = progressMonitor;
      context.InvokeAsync(configuration, query).Wait();
      return query.TaskTemplate.Get();
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public static Output<object> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference ComponentTemplate)
    {
      var query = Create(ComponentTemplate);
      context.InvokeAsync(invokeConfiguration, query);
      return query.TaskTemplate;
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public static object InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference ComponentTemplate)
    {
      var query = Create(ComponentTemplate);
      var configuration = invokeConfiguration.Clone();
      configuration.WillBeWaitedFor = true;
      context.InvokeAsync(configuration, query).Wait();
      return query.TaskTemplate.Get();
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public static Output<object> InvokeAsync(DataReference ComponentTemplate)
    {
      return InvokeAsync(CurrentContext.AsQueryContext, ComponentTemplate);
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public static object InvokeAndWait(DataReference ComponentTemplate)
    {
      return InvokeAndWait(CurrentContext.AsQueryContext, ComponentTemplate);
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public static Output<object> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference ComponentTemplate)
    {
      return InvokeAsync(CurrentContext.AsQueryContext, invokeConfiguration, ComponentTemplate);
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public static object InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference ComponentTemplate)
    {
      return InvokeAndWait(CurrentContext.AsQueryContext, invokeConfiguration, ComponentTemplate);
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public static GetACTTaskTemplateForComponentTemplateQuery Create()
    {
      return new GetACTTaskTemplateForComponentTemplateQuery();
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public static GetACTTaskTemplateForComponentTemplateQuery Create(DataReference ComponentTemplate)
    {
      var query = new GetACTTaskTemplateForComponentTemplateQuery();
      query.SetComponentTemplate(ComponentTemplate);
      query.SetTaskTemplate(new Output<object>());
      return query;
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public GetACTTaskTemplateForComponentTemplateQuery SetComponentTemplate(DataReference new_ComponentTemplate)
    {
      ComponentTemplate = new_ComponentTemplate;
      _arguments_.Add("ComponentTemplate");
      return this;
    }

    [GeneratedCode(GeneratorName, GeneratorVersion)]
    public GetACTTaskTemplateForComponentTemplateQuery SetTaskTemplate(Output<object> new_TaskTemplate)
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
        return "<summary>\r\n  This query obtains the ACT task template for the supplied component template\r\n </summary>";
      }
      if (paramName == "ComponentTemplate")
      {
        return "The component template's reference";
      }
      if (paramName == "TaskTemplate")
      {
        return "The task template";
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
