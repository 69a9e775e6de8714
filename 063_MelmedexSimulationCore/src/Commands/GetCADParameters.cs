namespace Melmedex.Simulation.Core.Commands
{
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.ProgressMonitoring;
    using Melmedex.ProjectSchematic.Commands;
    using Melmedex.Addins.Infrastructure.StaticHelpers;

    /// <summary>
    /// A command for the Simulation Addin that updates the CAD parameters
    /// </summary>
    [Command("GetCADParameters", Namespace="Mechanical", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Private)]
    public class GetCADParameters : Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        /// <summary>
        /// The readable name of the parameters
        /// </summary>
        [Parameter]
        public DataReference GeometryCell;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        /// <summary>
        /// Executes the command which will refresh the specified geometry cell
        /// </summary>
        /// <param name="context">The command execution context.</param>
        public override void ExecuteCommand(IFullContext context)
        {
            DataContainerReference systDataContainerRef
              = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            IEnumerable<DataReference> systemDataRefs =
              ProjectSchematicHelper.GetDataReferencesByType(context, systDataContainerRef, "System");


            foreach (DataReference systemDataRef in systemDataRefs)
            {
                List<DataReference> componentDataRefs = DataModelHelper.GetProperty<List<DataReference>>(
                    context,
                    systemDataRef,
                    "Components");

                foreach (DataReference componentDataRef in componentDataRefs)
                {
                    var componentContainerRef
                        = DataModelHelper.GetProperty<DataContainerReference>(
                            context,
                            componentDataRef,
                            "DataContainer");

                    if (componentDataRef.Equals(this.GeometryCell))
                    {
                        // Found a refers to the same GeometryCell requested by the UI

                        // Get the desired SimulationConnection: SimSys ModelRef
                        DataReference simulationRef = systemDataRef;

                        // Get the Mechanical Model
                        DataReference mechanicalModelRef
                            = ProjectHierarchyHelpers.GetSimulationDataReference(
                                "MechanicalModel",
                                context, simulationRef);

                        if (mechanicalModelRef == null)
                        {
                            return;
                        }

                        // Get the Equivalent Simulation Connection Object
                        // I can't use properties on the mechanicalModelRef, because
                        // they aren't cached any more.
                        // So we go to the model reference and pull out the simulation connection
                        DataReference connectionObjectRef =
                            ProjectHierarchyHelpers.GetSimulationDataReference(
                                "SimulationConnection", context, simulationRef);

                        Addin.GetSimulationConnectionObject(context, connectionObjectRef);

                        using (
                            ExternalProcessHandlers.StartAndInitializeSimulationBatchModeHelper solver
                                = new ExternalProcessHandlers.StartAndInitializeSimulationBatchModeHelper(
                                    context,
                                    mechanicalModelRef.Container,
                                    true))
                        {
                            var geoContainerRef = DataModelHelper.GetProperty<DataContainerReference>(context,
                                                                            this.GeometryCell,
                                                                            "DataContainer");
                            var containers = new List<DataContainerReference>();
                            containers.Add(geoContainerRef);

                            // Refresh the requested model
                            RefreshModel.InvokeAndWait(context,
                                mechanicalModelRef.Container, new System.Collections.ObjectModel.ReadOnlyCollection<DataContainerReference>(containers),
                                true, true);

                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Validate supplied arguments
        /// </summary>
        /// <param name="context">The command execution context.</param>
        public override void ValidateArguments(IFullContext context)
        {
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference GeometryCell)
        {
            GetCADParameters command = new GetCADParameters();
            command.SetGeometryCell(GeometryCell);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataReference GeometryCell)
        {
            GetCADParameters command = new GetCADParameters();
            command.SetGeometryCell(GeometryCell);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference GeometryCell)
        {
            GetCADParameters command = new GetCADParameters();
            command.SetGeometryCell(GeometryCell);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference GeometryCell)
        {
            GetCADParameters command = new GetCADParameters();
            command.SetGeometryCell(GeometryCell);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference GeometryCell)
        {
            GetCADParameters command = new GetCADParameters();
            command.SetGeometryCell(GeometryCell);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference GeometryCell)
        {
            GetCADParameters command = new GetCADParameters();
            command.SetGeometryCell(GeometryCell);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataReference GeometryCell)
        {
            GetCADParameters command = new GetCADParameters();
            command.SetGeometryCell(GeometryCell);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataReference GeometryCell)
        {
            GetCADParameters command = new GetCADParameters();
            command.SetGeometryCell(GeometryCell);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference GeometryCell)
        {
            GetCADParameters command = new GetCADParameters();
            command.SetGeometryCell(GeometryCell);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference GeometryCell)
        {
            GetCADParameters command = new GetCADParameters();
            command.SetGeometryCell(GeometryCell);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetCADParameters Create()
        {
            return new GetCADParameters();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetCADParameters Create(DataReference GeometryCell)
        {
            GetCADParameters command = new GetCADParameters();
            command.SetGeometryCell(GeometryCell);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetCADParameters SetGeometryCell(DataReference new_GeometryCell)
        {
            this.GeometryCell = new_GeometryCell;
            this._arguments_.Add("GeometryCell");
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
            get
            {
                return this._argumentsList_;
            }
            set
            {
                this._argumentsList_ = new List<string>(value);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n A command for the Simulation Addin that updates the CAD parameters\r\n </summary>";
            }
            if (paramName == "GeometryCell")
            {
                return "The readable name of the parameters";
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (this._argumentsList_ == null)
                {
                    this._argumentsList_ = new List<string>();
                }
                return this._argumentsList_;
            }
        }
    }
}
