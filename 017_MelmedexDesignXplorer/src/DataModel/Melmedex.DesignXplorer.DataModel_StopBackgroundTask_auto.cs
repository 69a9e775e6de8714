namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Command for Stop
    /// </summary>
    [Melmedex.Core.Commands.Command("Stop", Namespace=@"Parameters", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Private)]
    public class StopBackgroundTaskCommand : Melmedex.Core.Commands.ICommand, Melmedex.Core.Commands.ICommandBase
    {
        //
        // Attributes
        //
        /// <summary>
        /// <para>
        /// Stop background parametric update 
        /// </para>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Stop background parametric update\r\n </summary>";
            }
            return null;
        }

        [Melmedex.Core.Commands.Parameter]
        public Melmedex.Core.DataModel.DataReference Task;
        [Melmedex.Core.Commands.Parameter]
        public Melmedex.Core.Commands.CommandCancellationStatus InterruptType;
        [Melmedex.Core.Commands.Parameter]
        public string AddinTaskInfoKey;

        //
        // Workspace
        //
        
        /// <exclude/>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public bool _IsArgListProcessed_;

        //
        // Ctors & factories
        //
        
        public StopBackgroundTaskCommand()
        {
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Task, Melmedex.Core.Commands.CommandCancellationStatus InterruptType, string AddinTaskInfoKey)
        {
            Melmedex.DesignXplorer.DataModel.StopBackgroundTaskCommand command = new global::Melmedex.DesignXplorer.DataModel.StopBackgroundTaskCommand();
            command.SetTask(Task);
            command.SetInterruptType(InterruptType);
            command.SetAddinTaskInfoKey(AddinTaskInfoKey);
            return context.InvokeAsync(command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Task, Melmedex.Core.Commands.CommandCancellationStatus InterruptType, string AddinTaskInfoKey)
        {
            Melmedex.DesignXplorer.DataModel.StopBackgroundTaskCommand command = new global::Melmedex.DesignXplorer.DataModel.StopBackgroundTaskCommand();
            command.SetTask(Task);
            command.SetInterruptType(InterruptType);
            command.SetAddinTaskInfoKey(AddinTaskInfoKey);
            global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Task, Melmedex.Core.Commands.CommandCancellationStatus InterruptType, string AddinTaskInfoKey)
        {
            Melmedex.DesignXplorer.DataModel.StopBackgroundTaskCommand command = new global::Melmedex.DesignXplorer.DataModel.StopBackgroundTaskCommand();
            command.SetTask(Task);
            command.SetInterruptType(InterruptType);
            command.SetAddinTaskInfoKey(AddinTaskInfoKey);
            return context.InvokeAsync(progressMonitor, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Task, Melmedex.Core.Commands.CommandCancellationStatus InterruptType, string AddinTaskInfoKey)
        {
            Melmedex.DesignXplorer.DataModel.StopBackgroundTaskCommand command = new global::Melmedex.DesignXplorer.DataModel.StopBackgroundTaskCommand();
            command.SetTask(Task);
            command.SetInterruptType(InterruptType);
            command.SetAddinTaskInfoKey(AddinTaskInfoKey);
            global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Task, Melmedex.Core.Commands.CommandCancellationStatus InterruptType, string AddinTaskInfoKey)
        {
            Melmedex.DesignXplorer.DataModel.StopBackgroundTaskCommand command = new global::Melmedex.DesignXplorer.DataModel.StopBackgroundTaskCommand();
            command.SetTask(Task);
            command.SetInterruptType(InterruptType);
            command.SetAddinTaskInfoKey(AddinTaskInfoKey);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Task, Melmedex.Core.Commands.CommandCancellationStatus InterruptType, string AddinTaskInfoKey)
        {
            Melmedex.DesignXplorer.DataModel.StopBackgroundTaskCommand command = new global::Melmedex.DesignXplorer.DataModel.StopBackgroundTaskCommand();
            command.SetTask(Task);
            command.SetInterruptType(InterruptType);
            command.SetAddinTaskInfoKey(AddinTaskInfoKey);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.DataReference Task, Melmedex.Core.Commands.CommandCancellationStatus InterruptType, string AddinTaskInfoKey)
        {
            Melmedex.DesignXplorer.DataModel.StopBackgroundTaskCommand command = new global::Melmedex.DesignXplorer.DataModel.StopBackgroundTaskCommand();
            command.SetTask(Task);
            command.SetInterruptType(InterruptType);
            command.SetAddinTaskInfoKey(AddinTaskInfoKey);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public static void InvokeAndWait(Melmedex.Core.DataModel.DataReference Task, Melmedex.Core.Commands.CommandCancellationStatus InterruptType, string AddinTaskInfoKey)
        {
            Melmedex.DesignXplorer.DataModel.StopBackgroundTaskCommand command = new global::Melmedex.DesignXplorer.DataModel.StopBackgroundTaskCommand();
            command.SetTask(Task);
            command.SetInterruptType(InterruptType);
            command.SetAddinTaskInfoKey(AddinTaskInfoKey);
            global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Task, Melmedex.Core.Commands.CommandCancellationStatus InterruptType, string AddinTaskInfoKey)
        {
            Melmedex.DesignXplorer.DataModel.StopBackgroundTaskCommand command = new global::Melmedex.DesignXplorer.DataModel.StopBackgroundTaskCommand();
            command.SetTask(Task);
            command.SetInterruptType(InterruptType);
            command.SetAddinTaskInfoKey(AddinTaskInfoKey);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Task, Melmedex.Core.Commands.CommandCancellationStatus InterruptType, string AddinTaskInfoKey)
        {
            Melmedex.DesignXplorer.DataModel.StopBackgroundTaskCommand command = new global::Melmedex.DesignXplorer.DataModel.StopBackgroundTaskCommand();
            command.SetTask(Task);
            command.SetInterruptType(InterruptType);
            command.SetAddinTaskInfoKey(AddinTaskInfoKey);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public static StopBackgroundTaskCommand Create()
        {
            return new global::Melmedex.DesignXplorer.DataModel.StopBackgroundTaskCommand();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public static StopBackgroundTaskCommand Create(Melmedex.Core.DataModel.DataReference Task, Melmedex.Core.Commands.CommandCancellationStatus InterruptType, string AddinTaskInfoKey)
        {
            Melmedex.DesignXplorer.DataModel.StopBackgroundTaskCommand command = new global::Melmedex.DesignXplorer.DataModel.StopBackgroundTaskCommand();
            command.SetTask(Task);
            command.SetInterruptType(InterruptType);
            command.SetAddinTaskInfoKey(AddinTaskInfoKey);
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
        public StopBackgroundTaskCommand SetTask(Melmedex.Core.DataModel.DataReference new_Task)
        {
            Task = new_Task;
            _arguments_.Add("Task");
            return this;
        }
        
        /// <exclude/>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public StopBackgroundTaskCommand SetInterruptType(Melmedex.Core.Commands.CommandCancellationStatus new_InterruptType)
        {
            InterruptType = new_InterruptType;
            _arguments_.Add("InterruptType");
            return this;
        }
        
        /// <exclude/>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] 
        public StopBackgroundTaskCommand SetAddinTaskInfoKey(string new_AddinTaskInfoKey)
        {
            AddinTaskInfoKey = new_AddinTaskInfoKey;
            _arguments_.Add("AddinTaskInfoKey");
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
        // Normal command
        /////////

        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {

        }
    }
}
