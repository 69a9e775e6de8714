using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.AssemblyMeshing;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Locale;
using Melmedex.Meshing.Core.DataModel.StringConstants;
using Melmedex.Meshing.Core.DataModel;

namespace Melmedex.Meshing.Core.Commands
{
    [Command("CleanModel", Namespace = "Meshing", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    public class CleanModel : CommandHelper
    {
        [Parameter]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public override void ExecuteCommand(IFullContext context)
        {
            if (Addin.IsItAnImportedMesh(Container, context))
            {
                Addin.ResetImportedMesh(context, Container);

                // Ensure the mesh is properly erased, including its generated files
                CleanupAllFileReferences(context);

                return;
            }

            // Ensure the simulation editor is not busy...
            Addin.ThrowBusyExceptionIfMechanicalEditorBusy(context, Container);

            var callHelper = new DataSourceHelper(context);
            // Get the Mechanical model Id...
            DataReference mechanicalDataReference = callHelper.GetEntity(Container, "MechanicalModel");
            if (mechanicalDataReference == null) { return; }
            int modelId = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<int>(context, mechanicalDataReference, "ModelId");
            if (modelId == -1) { return; }

            // Get the Simulation Connection...
            DataReference simulationConnectionRef = callHelper.GetEntity(Container, "SimulationConnection");
            if (simulationConnectionRef == null) { return; }
            var mySimulationConnection = Addin.GetSimulationConnectionObject(context, simulationConnectionRef) as SimulationConnection;

            using (new ExternalProcessHandlers.StartAndInitializeSimulationBatchModeHelper(context, Container, true))
            {
                using (var udcm = new StateHelper.ModificationDueToDesignPointZeroOnlyDataChange(mechanicalDataReference))
                {
                    mySimulationConnection.MeshingApplicationApi.CleanModel(modelId);
                }
            }
            // Do all other down stream clearing...

            CleanupAllFileReferences(context);
            StateHelper.SignalRefreshedOnAllDownstreamMechanicalContainers(context, Container);
        }

        private void CleanupAllFileReferences(IFullContext context)
        {
            var myContainer = context.Project.GetContainerObject(Container, MeshingStringConstants.szMagicKey) as DataObjectContainer;
            if (myContainer == null) { return; }

            Addin.ClearMeshData(myContainer, context);   // Cleanup mesh data (if any)

            // Cleanup the model assembly files (if any)
            DataObject obj = Addin.GetDataObject<Melmedex.Meshing.Core.DataModel.MeshingGeneratedMeshOutputProvider>(myContainer);
            Addin.ClearModelAssemblyFiles(context, myContainer, obj);

            obj = Addin.GetDataObject<GeneratedMeshOutputForAQWAModelProvider>(myContainer);
            Addin.ClearModelAssemblyFiles(context, myContainer, obj);
        }

        /// <inheritdoc/>
        public override void ValidateArguments(IFullContext context)
        {
            var typeName = context.Project.GetContainerType(Container);
            if (!typeName.Equals("Melmedex.Meshing.Core.Addin:SimulationModel"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = Create(Container);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = Create(Container);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = Create(Container);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = Create(Container);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = Create(Container);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = Create(Container);
            var configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = Create(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = Create(Container);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = Create(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = Create(Container);
            var configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CleanModel Create()
        {
            return new CleanModel();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CleanModel Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new CleanModel();
            command.SetContainer(Container);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CleanModel SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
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
