using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.UI;
using Melmedex.Utilities;

namespace Melmedex.ExternalConnectionAddin
{
    /// <summary>
    /// Executes the External Connection by writing the input parameters, running the update instructions and reading back the outputs.
    /// </summary>
    [Command("UpdateExternalConnection", Exposure = ExposureLevel.Internal)]
    public class UpdateExternalConnectionCommand : ICommand
    {
        /// <summary>
        /// Reference of the ExternalConnection container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        /// <summary>
        /// The Execute provides the input data, runs each update Instruction and retrieves the outputs.
        /// </summary>
        /// <param name="context">Command execution context</param>
        public void Execute(IFullContext context)
        {
            ExternalConnectionDataObject myExternalConnection;
            DataObjectContainer ExternalData = context.Project.GetContainerObject(Container, Addin.ContainerKey)
               as DataObjectContainer;
            DataReference allExternalData;
            using (context.ContainerWriteLock(Container))
            {
                allExternalData =
                    ListOperations.First(context.Project.GetDataReferencesByType(Container, Constants.ExternalConnectionRefType));
                myExternalConnection = context.Project.Bind<ExternalConnectionDataObject>(allExternalData);
                context.Project.SetProperty(allExternalData, "SolutionStatus", new[]{"Started"});
            }
            WriteInputParametersCommand.InvokeAndWait(context, Container);
            var monitor = context.ProgressMonitor;
            using (monitor)
            {
                int instructionCounter = 0;
                monitor.BeginTask("Executing Instructions", myExternalConnection.InstructionList.Count);
                foreach (Instruction instruction in myExternalConnection.InstructionList)
                {
                    if (instruction.Type == Instruction.InstructionType.Update)
                    {
                        var childProgressMonitor = monitor.CreateSubProgressMonitor(1);
                        using (childProgressMonitor)
                        {
                            childProgressMonitor.TaskDetails = "Processing instruction " + instruction.Name;
                            childProgressMonitor.CanAbort = !string.IsNullOrEmpty(instruction.StopScript);
                            childProgressMonitor.CanInterrupt = !string.IsNullOrEmpty(instruction.InterruptScript);
                            childProgressMonitor.BeginTask(instruction.Name, 1);
                            instruction.Execute(context, Container);
                        }
                    }
                    if (monitor.ProgressStatus == ProgressStatus.Running)
                    {
                        monitor.UpdateTask(instructionCounter++);
                    }
                }
            }
            ReadParameterValuesCommand.InvokeAndWait(context, Container, "output");
            using (context.ContainerWriteLock(Container))
            {
                context.Project.SetProperty(allExternalData, "SolutionStatus", new[]{"Solved"});
                ExternalData.SignalUpdated();
            }
        }

        private bool NoErrors(IFullContext context)
        {
            string statusFile;
            using (context.ContainerWriteLock(Container))
            {
                DataReference allExternalData =
                    ListOperations.First(context.Project.GetDataReferencesByType(Container, Constants.ExternalConnectionRefType));
                statusFile = context.Project.GetProperty(allExternalData, "StatusFile") as string;
            }
            if (!File.Exists(statusFile))
            {
                return false;
            }
            string fileContent;
            using (var reader = new StreamReader(statusFile))
            {
                fileContent = reader.ReadToEnd();
            }
            if (fileContent.Contains("error"))
            {
                return false;
            }
            return true;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            var command = Create(Container);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var command = Create(Container);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var command = Create(Container);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var command = Create(Container);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = Create(Container);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = Create(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
        {
            var command = Create(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container)
        {
            var command = Create(Container);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = Create(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = Create(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateExternalConnectionCommand Create()
        {
            return new UpdateExternalConnectionCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateExternalConnectionCommand Create(DataContainerReference Container)
        {
            var command = new UpdateExternalConnectionCommand();
            command.SetContainer(Container);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public UpdateExternalConnectionCommand SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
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
