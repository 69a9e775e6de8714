using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// <para>Exports a .acmo file for the mesh in the model component.</para>
    /// </summary>
    [Command("ExportMesh", Namespace = "Mechanical", Exposure = ExposureLevel.Test)]
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationModel", "ExportMesh")]
    public class ExportMesh : ICommand
    {
        /// <summary>
        /// The system's container object of the item that is being saved
        /// </summary>
        [Parameter]
        public DataContainerReference Model;
        /// <summary>
        /// The path and name of the .acmo file to be written.
        /// </summary>
        [Parameter(SpecType = typeof(Melmedex.Core.DataSpecs.FilePathSpec))]
        public string FilePath;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public void Execute(IFullContext context)
        {
            DataSourceHelper realContext = new DataSourceHelper(context);
            var mechanical = realContext.GetEntity(Model, "MechanicalModel");
            if (mechanical == null)
                return;
            var simulationConnection = realContext.GetEntity(mechanical.Container, "SimulationConnection");
            if (simulationConnection == null)
                return;
            SimulationConnection connection = Addin.GetSimulationConnectionObject(context, simulationConnection);

            using (new ExternalProcessHandlers.StartAndInitializeSimulationBatchModeHelper(context, Model, true))
            {
               connection.MechanicalApplicationApi.ExportMeshASM(FilePath);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Model, string FilePath)
        {
            ExportMesh command = Create(Model, FilePath);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Model, string FilePath)
        {
            ExportMesh command = Create(Model, FilePath);
            var configuration = new InvokeConfiguration { WillBeWaitedFor = true };
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Model, string FilePath)
        {
            ExportMesh command = Create(Model, FilePath);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Model, string FilePath)
        {
            ExportMesh command = Create(Model, FilePath);
            var configuration = new InvokeConfiguration { WillBeWaitedFor = true, ProgressMonitor = progressMonitor };
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Model, string FilePath)
        {
            ExportMesh command = Create(Model, FilePath);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Model, string FilePath)
        {
            ExportMesh command = Create(Model, FilePath);
            var configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Model, string FilePath)
        {
            ExportMesh command = Create(Model, FilePath);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Model, string FilePath)
        {
            ExportMesh command = Create(Model, FilePath);
            var configuration = new InvokeConfiguration { WillBeWaitedFor = true };
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Model, string FilePath)
        {
            ExportMesh command = Create(Model, FilePath);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Model, string FilePath)
        {
            ExportMesh command = Create(Model, FilePath);
            var configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ExportMesh Create()
        {
            return new ExportMesh();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ExportMesh Create(DataContainerReference Model, string FilePath)
        {
            return new ExportMesh().SetModel(Model).SetFilePath(FilePath);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ExportMesh SetModel(DataContainerReference new_Model)
        {
            Model = new_Model;
            _arguments_.Add("Model");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ExportMesh SetFilePath(string new_FilePath)
        {
            FilePath = new_FilePath;
            _arguments_.Add("FilePath");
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
            if (paramName.Length == 0)
                return "<summary>\r\n <para>Exports a .acmo file for the mesh in the model component.</para>\r\n </summary>";
            if (paramName == "Model")
                return "The system's container object of the item that is being saved";
            if (paramName == "FilePath")
                return "The path and name of the .acmo file to be written.";
            return null;
        }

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
    }
}
