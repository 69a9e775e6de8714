using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.CodeDom.Compiler;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ParameterManager.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI;
using Melmedex.Utilities;

namespace Melmedex.ExternalConnectionAddin
{
    /// <summary>
    /// Resets External Container by removing all cached data and DataObjects, leaving container with fresh DataModels.
    /// </summary>
    [Command("ResetExternalConnectionContainer", Exposure = ExposureLevel.Internal)]
    public class ResetExternalConnectionContainerCommand : ICommand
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
        /// This method reset container to a blank state.
        /// </summary>
        /// <param name="context">Command execution context</param>
        public void Execute(IFullContext context)
        {
            ReadOnlyCollection<DataReference> oldParameters;
            DataObjectContainer oldData;
            using (context.ContainerWriteLock(Container))
            {
                oldParameters = context.Project.GetDataReferencesByType(Container, "ParameterAdapter");
                oldData = context.Project.GetContainerObject(Container, Addin.ContainerKey) as DataObjectContainer;
            }

            foreach (DataReference parameter in oldParameters)
            {
                DataReference parameterReference;

                using (context.ContainerWriteLock(Container))
                    parameterReference = context.Project.GetProperty(parameter, "ParameterReference") as DataReference;

                DisassociateParameterCommand.InvokeAndWait(context, parameterReference, parameter, "Value");
                DeleteParameterCommand.InvokeAndWait(context, parameterReference);
            }

            using (context.ContainerWriteLock(Container))
            {
                oldData.DeleteAllDataObjects();
                new ExternalConnectionDataObject(Constants.ExternalConnectionReferenceName, oldData);
            }

            var buttons = new List<GuiOperation>();
            foreach (var guiOperationBuilt in GuiOperationBuilder.BuiltOperations)
            {
                if (guiOperationBuilt.Value == Container)
                {
                    buttons.Add(guiOperationBuilt.Key);
                }
            }
            foreach (var button in buttons)
            {
                GuiOperationBuilder.BuiltOperations.Remove(button);
            }

            string systemDirectoryPath = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, Container);
            var systemDirectory = new DirectoryInfo(systemDirectoryPath);
            if (systemDirectory.Exists)
            {
                foreach (var fileInDirectory in systemDirectory.GetFiles())
                {
                    DeleteFileCommand.InvokeAndWait(context, (DataReference)null, fileInDirectory.ToString(), false, false, true);
                }
            }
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
        public static ResetExternalConnectionContainerCommand Create()
        {
            return new ResetExternalConnectionContainerCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ResetExternalConnectionContainerCommand Create(DataContainerReference Container)
        {
            var command = new ResetExternalConnectionContainerCommand();
            command.SetContainer(Container);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ResetExternalConnectionContainerCommand SetContainer(DataContainerReference new_Container)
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
