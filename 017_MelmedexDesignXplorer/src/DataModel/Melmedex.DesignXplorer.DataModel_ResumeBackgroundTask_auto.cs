namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Command for Resume
    /// </summary>
    [Melmedex.Core.Commands.Command("Resume", Namespace=@"Parameters", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Private)]
    public class ResumeBackgroundTaskCommand : Melmedex.Core.Commands.ISuspendableCommand, Melmedex.Core.Commands.ICommandBase
    {
        //
        // Attributes
        //
        /// <summary>
        /// <para>
        /// Resume background parametric update 
        /// </para>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Resume background parametric update\r\n </summary>";
            }
            return null;
        }

        [Melmedex.Core.Commands.Parameter]
        public Melmedex.Core.DataModel.DataReference Entity;
        [Melmedex.Core.Commands.Parameter]
        public Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions;

        //
        // Workspace
        //
        
        /// <exclude/>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public bool _IsArgListProcessed_;

        //
        // Ctors & factories
        //
        
        public ResumeBackgroundTaskCommand()
        {
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions)
        {
            Melmedex.DesignXplorer.DataModel.ResumeBackgroundTaskCommand command = new global::Melmedex.DesignXplorer.DataModel.ResumeBackgroundTaskCommand();
            command.SetEntity(Entity);
            command.SetUpdateOptions(UpdateOptions);
            return context.InvokeAsync(command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions)
        {
            Melmedex.DesignXplorer.DataModel.ResumeBackgroundTaskCommand command = new global::Melmedex.DesignXplorer.DataModel.ResumeBackgroundTaskCommand();
            command.SetEntity(Entity);
            command.SetUpdateOptions(UpdateOptions);
            global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Entity, Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions)
        {
            Melmedex.DesignXplorer.DataModel.ResumeBackgroundTaskCommand command = new global::Melmedex.DesignXplorer.DataModel.ResumeBackgroundTaskCommand();
            command.SetEntity(Entity);
            command.SetUpdateOptions(UpdateOptions);
            return context.InvokeAsync(progressMonitor, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Entity, Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions)
        {
            Melmedex.DesignXplorer.DataModel.ResumeBackgroundTaskCommand command = new global::Melmedex.DesignXplorer.DataModel.ResumeBackgroundTaskCommand();
            command.SetEntity(Entity);
            command.SetUpdateOptions(UpdateOptions);
            global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Entity, Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions)
        {
            Melmedex.DesignXplorer.DataModel.ResumeBackgroundTaskCommand command = new global::Melmedex.DesignXplorer.DataModel.ResumeBackgroundTaskCommand();
            command.SetEntity(Entity);
            command.SetUpdateOptions(UpdateOptions);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Entity, Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions)
        {
            Melmedex.DesignXplorer.DataModel.ResumeBackgroundTaskCommand command = new global::Melmedex.DesignXplorer.DataModel.ResumeBackgroundTaskCommand();
            command.SetEntity(Entity);
            command.SetUpdateOptions(UpdateOptions);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.DataReference Entity, Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions)
        {
            Melmedex.DesignXplorer.DataModel.ResumeBackgroundTaskCommand command = new global::Melmedex.DesignXplorer.DataModel.ResumeBackgroundTaskCommand();
            command.SetEntity(Entity);
            command.SetUpdateOptions(UpdateOptions);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public static void InvokeAndWait(Melmedex.Core.DataModel.DataReference Entity, Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions)
        {
            Melmedex.DesignXplorer.DataModel.ResumeBackgroundTaskCommand command = new global::Melmedex.DesignXplorer.DataModel.ResumeBackgroundTaskCommand();
            command.SetEntity(Entity);
            command.SetUpdateOptions(UpdateOptions);
            global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Entity, Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions)
        {
            Melmedex.DesignXplorer.DataModel.ResumeBackgroundTaskCommand command = new global::Melmedex.DesignXplorer.DataModel.ResumeBackgroundTaskCommand();
            command.SetEntity(Entity);
            command.SetUpdateOptions(UpdateOptions);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Entity, Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions)
        {
            Melmedex.DesignXplorer.DataModel.ResumeBackgroundTaskCommand command = new global::Melmedex.DesignXplorer.DataModel.ResumeBackgroundTaskCommand();
            command.SetEntity(Entity);
            command.SetUpdateOptions(UpdateOptions);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public static ResumeBackgroundTaskCommand Create()
        {
            return new global::Melmedex.DesignXplorer.DataModel.ResumeBackgroundTaskCommand();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public static ResumeBackgroundTaskCommand Create(Melmedex.Core.DataModel.DataReference Entity, Melmedex.ProjectSchematic.Update.UpdateOptions UpdateOptions)
        {
            Melmedex.DesignXplorer.DataModel.ResumeBackgroundTaskCommand command = new global::Melmedex.DesignXplorer.DataModel.ResumeBackgroundTaskCommand();
            command.SetEntity(Entity);
            command.SetUpdateOptions(UpdateOptions);
            return command;
        }

        //
        // Specified arguments methods
        //
        
        /// <exclude/>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;
        
        /// <exclude/>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return _argumentsList_;
            }
        }
        
        /// <exclude/>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        { 
            set
            {
                _argumentsList_ = new System.Collections.Generic.List<string>(value); 
            }
            get 
            { 
                return _argumentsList_; 
            }
        }
        
        /// <exclude/>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public ResumeBackgroundTaskCommand SetEntity(Melmedex.Core.DataModel.DataReference new_Entity)
        {
            Entity = new_Entity;
            _arguments_.Add("Entity");
            return this;
        }
        
        /// <exclude/>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public ResumeBackgroundTaskCommand SetUpdateOptions(Melmedex.ProjectSchematic.Update.UpdateOptions new_UpdateOptions)
        {
            UpdateOptions = new_UpdateOptions;
            _arguments_.Add("UpdateOptions");
            return this;
        }

        //
        // Invoke and wait methods
        //
        
        /// <exclude/>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <exclude/>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <exclude/>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <exclude/>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        /////////
        // Suspendable command
        /////////

        public System.Collections.Generic.IEnumerable<Melmedex.Core.Commands.Suspension> Execute(
            Melmedex.Core.Commands.IFullContext context)
        {
            return Melmedex.DesignXplorer.Commands.UpdateComponentSuspendableCommand.Resume(context, Entity);
        }
    }
}
