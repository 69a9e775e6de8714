using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.ProjectSchematic;
using Melmedex.ACT.WorkBench;
using Melmedex.ProjectSchematic.Data;
using Melmedex.Core.DataModel;
using Melmedex.ACT.WorkBench.Project;
using System.ComponentModel;
using Melmedex.Core.CodeGeneration;
using System.IO;
using System.CodeDom.Compiler;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.ACT.WorkBenchData.Schematic.Data
{
    [Command("StopPendingStateExampleComponentUpdate")]
    public class StopPendingStateExampleComponentUpdateCommand : ICommand
    {
        /// <summary>
        /// This command is invoked by WB/ProjectSchematic when the user has interrupted
        /// the background task (from progress bar).
        /// </summary>
        /// <param name="paramName">The parameter name whose documentation is to be fetched.</param>
        /// <returns>Documentation for the specified parameter.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static String _GetDocumentation_(String paramName)
        {
            #region Implicit Strings
            const string ImplicitStringResourceId0001 = "<summary>\r\n This command is invoked by WB/ProjectSchematic when the user has interrupted\r\n the background task (from progress bar).\r\n </summary>";
            const string ImplicitStringResourceId0002 = @"The background task entity's data reference.";
            const string ImplicitStringResourceId0003 = @"The task info key.";
            const string ImplicitStringResourceId0004 = @"Indicates the status in which the";
            #endregion
            if (paramName.Length == 0)
                return ImplicitStringResourceId0001;
            if (paramName == @"Task")
                return ImplicitStringResourceId0002;
            if (paramName == @"AddinTaskInfoKey")
                return ImplicitStringResourceId0003;
            if (paramName == @"InterruptType")
                return ImplicitStringResourceId0004;
            return null;
        }

        [Parameter]
        public DataReference Task;

        [Parameter]
        public string AddinTaskInfoKey;

        [Parameter]
        public CommandCancellationStatus InterruptType;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_ = null;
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
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new List<string>(value);
            }
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static StopPendingStateExampleComponentUpdateCommand Create()
        {
            return new StopPendingStateExampleComponentUpdateCommand();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static StopPendingStateExampleComponentUpdateCommand Create(DataReference Task, string AddinTaskInfoKey, CommandCancellationStatus InterruptType)
        {
            var command = new StopPendingStateExampleComponentUpdateCommand();
            command.SetTask(Task);
            command.SetAddinTaskInfoKey(AddinTaskInfoKey);
            command.SetInterruptType(InterruptType);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public StopPendingStateExampleComponentUpdateCommand SetTask(DataReference new_Task)
        {
            this.Task = new_Task;
            _arguments_.Add(@"Task");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public StopPendingStateExampleComponentUpdateCommand SetAddinTaskInfoKey(string new_AddinTaskInfoKey)
        {
            this.AddinTaskInfoKey = new_AddinTaskInfoKey;
            _arguments_.Add(@"AddinTaskInfoKey");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public StopPendingStateExampleComponentUpdateCommand SetInterruptType(CommandCancellationStatus new_InterruptType)
        {
            this.InterruptType = new_InterruptType;
            _arguments_.Add(@"InterruptType");
            return this;
        }

        /// <summary>
        /// Executes the StopPendingStateExampleComponentUpdate command synchronously.
        /// </summary>
        public void Execute(IFullContext context)
        {
            var output_isTaskRunning_36f3fb71_50a1_46c1_98ef_bbb29e0e1fa1 = new Output<bool>();

            var propertiesMap = Melmedex.ProjectSchematic.Queries.GetAddinTaskInformationQuery.InvokeAndWait(context, AddinTaskInfoKey);
            var inputFiles = BackgroundTaskEntity.GetInputFiles(propertiesMap);
            var outputFiles = BackgroundTaskEntity.GetOutputFiles(propertiesMap);

            GetBackgroundTaskStatusQuery
                .InvokeAndWait(context,
                                AddinTaskInfoKey,
                                 Task,
                                 output_isTaskRunning_36f3fb71_50a1_46c1_98ef_bbb29e0e1fa1);

            bool erased = false;
            if (this.InterruptType == CommandCancellationStatus.ErasedByUser && output_isTaskRunning_36f3fb71_50a1_46c1_98ef_bbb29e0e1fa1.Get())
            {
                ReconnectPendingStateExampleComponentCommand.InvokeAndWait(context, this.Task);
                erased = true;
            }

            if(!erased)
            {
                var task = ((Melmedex.ACT.WorkBench.Schematic.UserTask)Melmedex.ACT.WorkBench.Schematic.Queries.GetACTTaskForContainerQuery.InvokeAndWait(this.Task.Container)).Entity;
                var rsmJob = task.RsmJobs[0];
                try
                {
                    if (rsmJob.OnJobCancellation != null && rsmJob.OnJobCancellation.IsValid)
                    {
                        var originalValue = ProjectApplicationAPI.UseUIThread;
                        try
                        {
                            ProjectApplicationAPI.UseUIThread = false;

                            //Suppress logging command resulted on the ACT side.
                            using (context.RootContext.DisableRecording())
                            {
                                rsmJob.OnJobCancellation.Invoke(task.UserEntity, inputFiles, outputFiles);
                            }
                        }
                        finally
                        {
                            ProjectApplicationAPI.UseUIThread = originalValue;
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new UserReadableFailureException(string.Format("User On Job Cancellation Callback Error:{0}", ex.Message));
                }
                if (rsmJob.DeleteFiles)
                {
                    try
                    {
                        foreach (string file in inputFiles)
                            File.Delete(file);

                        foreach (string file in outputFiles)
                            File.Delete(file);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Asynchronously invokes the StopPendingStateExampleComponentUpdate command.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Task, string AddinTaskInfoKey, CommandCancellationStatus InterruptType)
        {
            StopPendingStateExampleComponentUpdateCommand command = new StopPendingStateExampleComponentUpdateCommand();
            command.SetTask(Task);
            command.SetAddinTaskInfoKey(AddinTaskInfoKey);
            command.SetInterruptType(InterruptType);
            return context.InvokeAsync(command);
        }

        /// <summary>
        /// Invokes the StopPendingStateExampleComponentUpdate command synchronously.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataReference Task, string AddinTaskInfoKey, CommandCancellationStatus InterruptType)
        {
            StopPendingStateExampleComponentUpdateCommand command = new StopPendingStateExampleComponentUpdateCommand();
            command.SetTask(Task);
            command.SetAddinTaskInfoKey(AddinTaskInfoKey);
            command.SetInterruptType(InterruptType);
            var invokeConfiguration = new InvokeConfiguration()
            {
                WillBeWaitedFor = true,
            };
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Asynchronously invokes the StopPendingStateExampleComponentUpdate command.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Task, string AddinTaskInfoKey, CommandCancellationStatus InterruptType)
        {
            StopPendingStateExampleComponentUpdateCommand command = new StopPendingStateExampleComponentUpdateCommand();
            command.SetTask(Task);
            command.SetAddinTaskInfoKey(AddinTaskInfoKey);
            command.SetInterruptType(InterruptType);
            return context.InvokeAsync(progressMonitor, command);
        }

        /// <summary>
        /// Invokes the StopPendingStateExampleComponentUpdate command synchronously.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Task, string AddinTaskInfoKey, CommandCancellationStatus InterruptType)
        {
            StopPendingStateExampleComponentUpdateCommand command = new StopPendingStateExampleComponentUpdateCommand();
            command.SetTask(Task);
            command.SetAddinTaskInfoKey(AddinTaskInfoKey);
            command.SetInterruptType(InterruptType);
            var invokeConfiguration = new InvokeConfiguration()
            {
                WillBeWaitedFor = true,
                ProgressMonitor = progressMonitor,
            };
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Asynchronously invokes the StopPendingStateExampleComponentUpdate command.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Task, string AddinTaskInfoKey, CommandCancellationStatus InterruptType)
        {
            StopPendingStateExampleComponentUpdateCommand command = new StopPendingStateExampleComponentUpdateCommand();
            command.SetTask(Task);
            command.SetAddinTaskInfoKey(AddinTaskInfoKey);
            command.SetInterruptType(InterruptType);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Invokes the StopPendingStateExampleComponentUpdate command synchronously.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Task, string AddinTaskInfoKey, CommandCancellationStatus InterruptType)
        {
            StopPendingStateExampleComponentUpdateCommand command = new StopPendingStateExampleComponentUpdateCommand();
            command.SetTask(Task);
            command.SetAddinTaskInfoKey(AddinTaskInfoKey);
            command.SetInterruptType(InterruptType);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Asynchronously invokes the StopPendingStateExampleComponentUpdate command in the current context.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataReference Task, string AddinTaskInfoKey, CommandCancellationStatus InterruptType)
        {
            StopPendingStateExampleComponentUpdateCommand command = new StopPendingStateExampleComponentUpdateCommand();
            command.SetTask(Task);
            command.SetAddinTaskInfoKey(AddinTaskInfoKey);
            command.SetInterruptType(InterruptType);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        /// <summary>
        /// Invokes the StopPendingStateExampleComponentUpdate command synchronously in the current context.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataReference Task, string AddinTaskInfoKey, CommandCancellationStatus InterruptType)
        {
            StopPendingStateExampleComponentUpdateCommand command = new StopPendingStateExampleComponentUpdateCommand();
            command.SetTask(Task);
            command.SetAddinTaskInfoKey(AddinTaskInfoKey);
            command.SetInterruptType(InterruptType);
            var invokeConfiguration = new InvokeConfiguration()
            {
                WillBeWaitedFor = true,
            };
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Asynchronously invokes the StopPendingStateExampleComponentUpdate command in the current context.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Task, string AddinTaskInfoKey, CommandCancellationStatus InterruptType)
        {
            StopPendingStateExampleComponentUpdateCommand command = new StopPendingStateExampleComponentUpdateCommand();
            command.SetTask(Task);
            command.SetAddinTaskInfoKey(AddinTaskInfoKey);
            command.SetInterruptType(InterruptType);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Invokes the StopPendingStateExampleComponentUpdate command synchronously in the current context.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Task, string AddinTaskInfoKey, CommandCancellationStatus InterruptType)
        {
            StopPendingStateExampleComponentUpdateCommand command = new StopPendingStateExampleComponentUpdateCommand();
            command.SetTask(Task);
            command.SetAddinTaskInfoKey(AddinTaskInfoKey);
            command.SetInterruptType(InterruptType);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Synchronously invokes the StopPendingStateExampleComponentUpdate command.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// Asynchronously invokes the StopPendingStateExampleComponentUpdate command.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>
        /// Invokes the StopPendingStateExampleComponentUpdate command synchronously.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// Asynchronously invokes the StopPendingStateExampleComponentUpdate command.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
    }
}
