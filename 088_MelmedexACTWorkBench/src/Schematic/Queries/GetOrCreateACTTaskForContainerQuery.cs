using System;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ACT.Core;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.WorkBench.Project;

using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
    [Melmedex.Core.Commands.Query("GetOrCreateACTTaskForContainer",
    Namespace = "ACT", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.System)]
    public class GetOrCreateACTTaskForContainerQuery : Melmedex.Core.Commands.IQuery
    {
        /// <summary>The task container's reference</summary>
        [Melmedex.Core.Commands.Parameter]
        public DataContainerReference Container = null;

        /// <summary>The master template task to create from if a task doesn't exist.</summary>
        [Melmedex.Core.Commands.Parameter]
        public object MasterTask = null;

        /// <summary>The task defintion (cast as UserTask upon return)</summary>
        [Melmedex.Core.Commands.Parameter(IsReturnValue = true)]
        public Melmedex.Core.Commands.Output<object> Task = null;

        public void Execute(Melmedex.Core.Commands.IQueryContext context)
        {
            ProjectApplicationAPI pApi = (ProjectApplicationAPI)Melmedex.ACT.Core.ApplicationRepository.GetApplication("Project");
            
            // First, find the task for the container
            IEnumerable<IUserObject> tasks = pApi.SchematicManager.GetACTTasks().Where(task => ((Melmedex.ACT.Interfaces.Workflow.IWorkflowTask)task).InternalObject as DataContainerReference == this.Container);
            
            // If a task exists, return it
            if (tasks != null && tasks.Count<IUserObject>() > 0)
            {
                Melmedex.ACT.WorkBench.Schematic.UserTask taskExisting = (Melmedex.ACT.WorkBench.Schematic.UserTask)tasks.First<IUserObject>();
                this.Task.Set(taskExisting);
            }
            else
            {
                Melmedex.Core.DataModel.ProjectSystem.DataContainerReference data = this.Container;
                Melmedex.ACT.WorkBench.Schematic.TaskTemplate template = (Melmedex.ACT.WorkBench.Schematic.TaskTemplate)this.MasterTask;
                Melmedex.ACT.WorkBench.Schematic.Task newTask = template.CreateTaskInstanceFromTemplate<Melmedex.ACT.WorkBench.Schematic.Task>(data);

                this.Task.Set(newTask.UserEntity);
            }
        }

        #region Auto-generated methods
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<object> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object MasterTask)
        {
            var inst = new Melmedex.ACT.WorkBench.Schematic.Queries.GetOrCreateACTTaskForContainerQuery();
            inst.SetContainer(Container);
            inst.SetMasterTask(MasterTask);
            Melmedex.Core.Commands.Output<object> Task = new Melmedex.Core.Commands.Output<object>();
            inst.SetTask(Task);
            context.InvokeAsync(inst);
            return Task;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static object InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object MasterTask)
        {
            var inst = new Melmedex.ACT.WorkBench.Schematic.Queries.GetOrCreateACTTaskForContainerQuery();
            inst.SetContainer(Container);
            inst.SetMasterTask(MasterTask);
            Melmedex.Core.Commands.Output<object> Task = new Melmedex.Core.Commands.Output<object>();
            inst.SetTask(Task);
            Melmedex.Core.Commands.InvokeConfiguration config = new Melmedex.Core.Commands.InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, inst).Wait();
            return Task.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<object> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object MasterTask)
        {
            var inst = new Melmedex.ACT.WorkBench.Schematic.Queries.GetOrCreateACTTaskForContainerQuery();
            inst.SetContainer(Container);
            inst.SetMasterTask(MasterTask);
            Melmedex.Core.Commands.Output<object> Task = new Melmedex.Core.Commands.Output<object>();
            inst.SetTask(Task);
            context.InvokeAsync(progressMonitor, inst);
            return Task;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static object InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object MasterTask)
        {
            var inst = new Melmedex.ACT.WorkBench.Schematic.Queries.GetOrCreateACTTaskForContainerQuery();
            inst.SetContainer(Container);
            inst.SetMasterTask(MasterTask);
            Melmedex.Core.Commands.Output<object> Task = new Melmedex.Core.Commands.Output<object>();
            inst.SetTask(Task);
            Melmedex.Core.Commands.InvokeConfiguration config = new Melmedex.Core.Commands.InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, inst).Wait();
            return Task.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<object> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object MasterTask)
        {
            var inst = new Melmedex.ACT.WorkBench.Schematic.Queries.GetOrCreateACTTaskForContainerQuery();
            inst.SetContainer(Container);
            inst.SetMasterTask(MasterTask);
            Melmedex.Core.Commands.Output<object> Task = new Melmedex.Core.Commands.Output<object>();
            inst.SetTask(Task);
            context.InvokeAsync(invokeConfiguration, inst);
            return Task;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static object InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object MasterTask)
        {
            var inst = new Melmedex.ACT.WorkBench.Schematic.Queries.GetOrCreateACTTaskForContainerQuery();
            inst.SetContainer(Container);
            inst.SetMasterTask(MasterTask);
            Melmedex.Core.Commands.Output<object> Task = new Melmedex.Core.Commands.Output<object>();
            inst.SetTask(Task);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, inst).Wait();
            return Task.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<object> InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object MasterTask)
        {
            var inst = new Melmedex.ACT.WorkBench.Schematic.Queries.GetOrCreateACTTaskForContainerQuery();
            inst.SetContainer(Container);
            inst.SetMasterTask(MasterTask);
            Melmedex.Core.Commands.Output<object> Task = new Melmedex.Core.Commands.Output<object>();
            inst.SetTask(Task);
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(inst);
            return Task;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static object InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object MasterTask)
        {
            var inst = new Melmedex.ACT.WorkBench.Schematic.Queries.GetOrCreateACTTaskForContainerQuery();
            inst.SetContainer(Container);
            inst.SetMasterTask(MasterTask);
            Melmedex.Core.Commands.Output<object> Task = new Melmedex.Core.Commands.Output<object>();
            inst.SetTask(Task);
            Melmedex.Core.Commands.InvokeConfiguration config = new Melmedex.Core.Commands.InvokeConfiguration();
            config.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(config, inst).Wait();
            return Task.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<object> InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object MasterTask)
        {
            var inst = new Melmedex.ACT.WorkBench.Schematic.Queries.GetOrCreateACTTaskForContainerQuery();
            inst.SetContainer(Container);
            inst.SetMasterTask(MasterTask);
            Melmedex.Core.Commands.Output<object> Task = new Melmedex.Core.Commands.Output<object>();
            inst.SetTask(Task);
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, inst);
            return Task;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static object InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object MasterTask)
        {
            var inst = new Melmedex.ACT.WorkBench.Schematic.Queries.GetOrCreateACTTaskForContainerQuery();
            inst.SetContainer(Container);
            inst.SetMasterTask(MasterTask);
            Melmedex.Core.Commands.Output<object> Task = new Melmedex.Core.Commands.Output<object>();
            inst.SetTask(Task);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, inst).Wait();
            return Task.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.ACT.WorkBench.Schematic.Queries.GetOrCreateACTTaskForContainerQuery Create()
        {
            return new Melmedex.ACT.WorkBench.Schematic.Queries.GetOrCreateACTTaskForContainerQuery();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.ACT.WorkBench.Schematic.Queries.GetOrCreateACTTaskForContainerQuery Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object MasterTask)
        {
            var inst = new Melmedex.ACT.WorkBench.Schematic.Queries.GetOrCreateACTTaskForContainerQuery();
            inst.SetContainer(Container);
            inst.SetMasterTask(MasterTask);
            Melmedex.Core.Commands.Output<object> Task = new Melmedex.Core.Commands.Output<object>();
            inst.SetTask(Task);
            return inst;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.ACT.WorkBench.Schematic.Queries.GetOrCreateACTTaskForContainerQuery SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            this.Container = new_Container;
            this._arguments_.Add("Container");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.ACT.WorkBench.Schematic.Queries.GetOrCreateACTTaskForContainerQuery SetMasterTask(object new_MasterTask)
        {
            this.MasterTask = new_MasterTask;
            this._arguments_.Add("MasterTask");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.ACT.WorkBench.Schematic.Queries.GetOrCreateACTTaskForContainerQuery SetTask(Melmedex.Core.Commands.Output<object> new_Task)
        {
            this.Task = new_Task;
            this._arguments_.Add("Task");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public object InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            if (this.Task == null) this.SetTask(new Melmedex.Core.Commands.Output<object>());
            context.InvokeAsync(this).Wait();
            return Task.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<object> InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            if (this.Task == null) this.SetTask(new Melmedex.Core.Commands.Output<object>());
            context.InvokeAsync(this);
            return Task;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public object InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
        {
            if (this.Task == null) this.SetTask(new Melmedex.Core.Commands.Output<object>());
            context.InvokeAsync(progressMonitor, this).Wait();
            return Task.Get();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<object> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
        {
            if (this.Task == null) this.SetTask(new Melmedex.Core.Commands.Output<object>());
            context.InvokeAsync(progressMonitor, this);
            return Task;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return @"<summary>
  This query obtains the concrete ACT task for the supplied component container or creates it if it doesn't exist.
  FOR INTERNAL USE ONLY (marked System-level exposure)
 </summary>";
            }
            else if (paramName == "Container")
            {
                return @"The task container's reference";
            }
            else if (paramName == "MasterTask")
            {
                return @"The master template task to create from if a task doesn't exist.";
            }
            else if (paramName == "Task")
            {
                return @"The task defintion (cast as UserTask upon return)";
            }
            else
            {
                return null;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null) _argumentsList_ = new System.Collections.Generic.List<string>();
                return _argumentsList_;
            }
        }
        #endregion
    }
}
