namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    
    [Obsolete()]
    [QueryAttribute("GetTaskForInstalledTemplate", Namespace="ACT", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.External)]
    public partial class GetTaskForInstalledTemplateQuery : IQuery
    {
        [ParameterAttribute(IsOptional=true)]
        public object Extension;
        
        [ParameterAttribute(IsOptional=true, Default=null)]
        public DataReference ComponentTemplate;
        
        [ParameterAttribute(IsReturnValue=true)]
        public Output<object> TaskTemplate;
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<object> InvokeAsync(IQueryContext context, object Extension, DataReference ComponentTemplate)
        {
            GetTaskForInstalledTemplateQuery query = new GetTaskForInstalledTemplateQuery();
            query.SetExtension(Extension);
            query.SetComponentTemplate(ComponentTemplate);
            Output<object> taskTemplate = new Output<object>();
            query.SetTaskTemplate(taskTemplate);
            context.InvokeAsync(query);
            return taskTemplate;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static object InvokeAndWait(IQueryContext context, object Extension, DataReference ComponentTemplate)
        {
            GetTaskForInstalledTemplateQuery query = new GetTaskForInstalledTemplateQuery();
            query.SetExtension(Extension);
            query.SetComponentTemplate(ComponentTemplate);
            Output<object> taskTemplate = new Output<object>();
            query.SetTaskTemplate(taskTemplate);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return taskTemplate.Get();
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<object> InvokeAsync(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, object Extension, DataReference ComponentTemplate)
        {
            GetTaskForInstalledTemplateQuery query = new GetTaskForInstalledTemplateQuery();
            query.SetExtension(Extension);
            query.SetComponentTemplate(ComponentTemplate);
            Output<object> taskTemplate = new Output<object>();
            query.SetTaskTemplate(taskTemplate);
            context.InvokeAsync(progressMonitor, query);
            return taskTemplate;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static object InvokeAndWait(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, object Extension, DataReference ComponentTemplate)
        {
            GetTaskForInstalledTemplateQuery query = new GetTaskForInstalledTemplateQuery();
            query.SetExtension(Extension);
            query.SetComponentTemplate(ComponentTemplate);
            Output<object> taskTemplate = new Output<object>();
            query.SetTaskTemplate(taskTemplate);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return taskTemplate.Get();
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<object> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, object Extension, DataReference ComponentTemplate)
        {
            GetTaskForInstalledTemplateQuery query = new GetTaskForInstalledTemplateQuery();
            query.SetExtension(Extension);
            query.SetComponentTemplate(ComponentTemplate);
            Output<object> taskTemplate = new Output<object>();
            query.SetTaskTemplate(taskTemplate);
            context.InvokeAsync(invokeConfiguration, query);
            return taskTemplate;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static object InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, object Extension, DataReference ComponentTemplate)
        {
            GetTaskForInstalledTemplateQuery query = new GetTaskForInstalledTemplateQuery();
            query.SetExtension(Extension);
            query.SetComponentTemplate(ComponentTemplate);
            Output<object> taskTemplate = new Output<object>();
            query.SetTaskTemplate(taskTemplate);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return taskTemplate.Get();
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<object> InvokeAsync(object Extension, DataReference ComponentTemplate)
        {
            GetTaskForInstalledTemplateQuery query = new GetTaskForInstalledTemplateQuery();
            query.SetExtension(Extension);
            query.SetComponentTemplate(ComponentTemplate);
            Output<object> taskTemplate = new Output<object>();
            query.SetTaskTemplate(taskTemplate);
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(query);
            return taskTemplate;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static object InvokeAndWait(object Extension, DataReference ComponentTemplate)
        {
            GetTaskForInstalledTemplateQuery query = new GetTaskForInstalledTemplateQuery();
            query.SetExtension(Extension);
            query.SetComponentTemplate(ComponentTemplate);
            Output<object> taskTemplate = new Output<object>();
            query.SetTaskTemplate(taskTemplate);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return taskTemplate.Get();
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<object> InvokeAsync(InvokeConfiguration invokeConfiguration, object Extension, DataReference ComponentTemplate)
        {
            GetTaskForInstalledTemplateQuery query = new GetTaskForInstalledTemplateQuery();
            query.SetExtension(Extension);
            query.SetComponentTemplate(ComponentTemplate);
            Output<object> taskTemplate = new Output<object>();
            query.SetTaskTemplate(taskTemplate);
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return taskTemplate;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static object InvokeAndWait(InvokeConfiguration invokeConfiguration, object Extension, DataReference ComponentTemplate)
        {
            GetTaskForInstalledTemplateQuery query = new GetTaskForInstalledTemplateQuery();
            query.SetExtension(Extension);
            query.SetComponentTemplate(ComponentTemplate);
            Output<object> taskTemplate = new Output<object>();
            query.SetTaskTemplate(taskTemplate);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return taskTemplate.Get();
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetTaskForInstalledTemplateQuery Create()
        {
            return new GetTaskForInstalledTemplateQuery();
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetTaskForInstalledTemplateQuery Create(object Extension, DataReference ComponentTemplate)
        {
            GetTaskForInstalledTemplateQuery newQuery = new GetTaskForInstalledTemplateQuery();
            newQuery.SetExtension(Extension);
            newQuery.SetComponentTemplate(ComponentTemplate);
            Output<object> taskTemplate = new Output<object>();
            newQuery.SetTaskTemplate(taskTemplate);
            return newQuery;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public GetTaskForInstalledTemplateQuery SetExtension(object new_Extension)
        {
            this.Extension = new_Extension;
            _arguments_.Add("Extension");
            return this;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public GetTaskForInstalledTemplateQuery SetComponentTemplate(DataReference new_ComponentTemplate)
        {
            this.ComponentTemplate = new_ComponentTemplate;
            _arguments_.Add("ComponentTemplate");
            return this;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public GetTaskForInstalledTemplateQuery SetTaskTemplate(Output<object> new_TaskTemplate)
        {
            this.TaskTemplate = new_TaskTemplate;
            _arguments_.Add("TaskTemplate");
            return this;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public object InvokeAndWait(IQueryContext context)
        {
            if ((this.TaskTemplate == null))
            {
                this.SetTaskTemplate(new Output<object>());
            }
            context.InvokeAsync(this).Wait();
            return this.TaskTemplate.Get();
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<object> InvokeAsync(IQueryContext context)
        {
            if ((this.TaskTemplate == null))
            {
                this.SetTaskTemplate(new Output<object>());
            }
            context.InvokeAsync(this);
            return this.TaskTemplate;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public object InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if ((this.TaskTemplate == null))
            {
                this.SetTaskTemplate(new Output<object>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return this.TaskTemplate.Get();
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<object> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if ((this.TaskTemplate == null))
            {
                this.SetTaskTemplate(new Output<object>());
            }
            context.InvokeAsync(progressMonitor, this);
            return this.TaskTemplate;
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if ((paramName == "ComponentTemplate"))
            {
                return "The reference to a component template.";
            }
            else
            {
                if ((paramName == "TaskTemplate"))
                {
                    return "The created task";
                }
                else
                {
                    return null;
                }
            }
        }
        
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if ((this._argumentsList_ == null))
                {
                    this._argumentsList_ = new List<string>();
                }
                return this._argumentsList_;
            }
        }
    }
}
