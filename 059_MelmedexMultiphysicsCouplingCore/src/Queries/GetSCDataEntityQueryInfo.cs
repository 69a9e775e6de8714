using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using System;
using System.Collections.Generic;

namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    /// <summary>
    /// Get the information about data entities.
    /// </summary>
    [Query("GetSCDataEntityQueryInfo")]
    [DataContainerMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Solution", "GetDataEntityQueryInfo")]
    [DataContainerMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Setup", "GetDataEntityQueryInfo")]
    public class GetSCDataEntityQueryInfo : IQuery
    {
        /// <summary>
        /// Container
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// The entity being searched for.
        /// </summary>
        [Parameter]
        public DataReference Entity;
        /// <summary>
        /// The name of the command currently being journalled
        /// </summary>
        [Parameter]
        public string ParentCommandName;
        /// <summary>
        /// The arguments of the command currently being journalled
        /// </summary>
        [Parameter]
        public ArgumentDictionary ParentCommandArguments;
        /// <summary>
        /// The Query to use in the journal to find the data entity
        /// </summary>
        [Parameter]
        public Output<CommandReference> Query;
        /// <summary>
        /// The query arguments to journal
        /// </summary>
        [Parameter]
        public Output<ArgumentDictionary> QueryArguments;
        void IQuery.Execute(IQueryContext context)
        {
            // The query stays null when the entity type is not listed below or a helper declines
            // to journal a lookup. Both outputs are still set, with an empty argument dictionary
            // in that case.
            CommandReference query = null;
            ArgumentDictionary queryArgs = new ArgumentDictionary();
            string type = Entity.Type;
            // The five participant kinds share one lookup because they are all bound as the base
            // participant type.
            switch (type)
            {
                case "SystemCouplingParticipant":
                case "SystemCouplingTransientCoSimulationParticipant":
                case "SystemCouplingSteadyCoSimulationParticipant":
                case "SystemCouplingTransientStaticDataParticipant":
                case "SystemCouplingSteadyStaticDataParticipant":
                    GetParticipant(context, ref query, queryArgs);
                    break;
                case "SystemCouplingRegion":
                    GetRegion(context, ref query, queryArgs);
                    break;
                case "SystemCouplingVariable":
                    GetVariable(context, ref query, queryArgs);
                    break;
                case "DataTransfer":
                    GetDataTransfer(context, ref query, queryArgs);
                    break;
                case "DataTransferSettings":
                    GetDataTransferSettings(context, ref query, queryArgs);
                    break;
                case "SolutionComponentProperties":
                    GetSolutionProperties(context, ref query, queryArgs);
                    break;
                case "AnalysisSettings":
                    GetAnalysisSettings(ref query, queryArgs);
                    break;
                case "SequenceControl":
                    GetSequenceControls(ref query, queryArgs);
                    break;
                case "DebugOutputControls":
                    GetDebugOutputControls(ref query, queryArgs);
                    break;
                case "ConvergenceChart":
                    GetConvergenceChart(context, ref query, queryArgs);
                    break;
                case "ChartVariable":
                    GetChartVariable(context, ref query, queryArgs);
                    break;
                case "ExpertSettings":
                    GetExpertSettings(ref query, queryArgs);
                    break;
                case "IntermediateResultFilesOutputControls":
                    GetIntermediateResultFilesOutputControls(ref query, queryArgs);
                    break;
                case "SolutionInformation":
                    GetSolutionInformation(context, ref query, queryArgs);
                    break;
                case "AxisContinuous":
                    GetAxisContinuous(context, ref query, queryArgs);
                    break;
            }

            // The outputs are set after the switch so that every path, including unmatched types,
            // produces a value.
            Query.Set(query);
            QueryArguments.Set(queryArgs);
        }

        private void GetConvergenceChart(IQueryContext context, ref CommandReference query, ArgumentDictionary args)
        {
            // Convergence charts are looked up by name within the container.
            query = new CommandReference(typeof(GetConvergenceChart));
            ConvergenceChartEntity entity = context.Project.TryBind<ConvergenceChartEntity>(Entity);
            args.Add("Container", Container);
            args.Add("Name", entity.Name);
        }

        /// <summary>
        /// Helper to get Participant.
        /// </summary>
        /// <param name="context"> Query Context. </param>
        /// <param name="query"> Command reference. </param>
        /// <param name="args"> Dictionary to hold the queried entities. </param>
        private void GetParticipant(IQueryContext context, ref CommandReference query, ArgumentDictionary args)
        {
            query = new CommandReference(typeof(GetParticipant));
            SystemCouplingParticipant participant = context.Project.TryBind<SystemCouplingParticipant>(Entity);
            args.Add("Container", Container);
            // Participants are looked up by internal name rather than display name.
            args.Add("Name", participant.InternalName);
        }
        /// <summary>
        /// Helper to get Region.
        /// </summary>
        /// <param name="context"> Query Context. </param>
        /// <param name="query"> Command reference. </param>
        /// <param name="args"> Dictionary to hold the queried entities. </param>
        private void GetRegion(IQueryContext context, ref CommandReference query, ArgumentDictionary args)
        {
            query = new CommandReference(typeof(GetRegion));
            SystemCouplingRegion participantRegion = context.Project.TryBind<SystemCouplingRegion>(Entity);
            // The participant owning the region is resolved while the region's container is
            // read-locked, so the containment is read consistently.
            using (CurrentContext.AsQueryContext.ContainerReadLock(Entity.Container))
            {
                // A region is identified by its owning participant plus its internal name, so no
                // Container argument is journalled.
                args.Add("Participant", DataTransferUtilities.GetParticipantReferenceForRegion(Entity));
            }

            args.Add("Name", participantRegion.InternalName);
        }

        /// <summary>
        /// Helper to get Variable.
        /// </summary>
        /// <param name="context"> Query Context. </param>
        /// <param name="query"> Command reference. </param>
        /// <param name="args"> Dictionary to hold the queried entities. </param>
        private void GetVariable(IQueryContext context, ref CommandReference query, ArgumentDictionary args)
        {
            // Variables are journalled only while a data transfer is being created, because only
            // then do the parent arguments name the region the variable belongs to. For any other
            // parent command the query stays null and no lookup is journalled.
            if (ParentCommandName == "MultiphysicsCoupling.CreateDataTransfer")
            {
                InputOutput inputOutput = InputOutput.Any;
                object region = null;
                object entityObj;
                /*
                 * The entity being looked for is the source or target variable for the create data transfer.
                 * Query for the variable, and pass it into the data transfer command so the settings can be modified accordingly
                 */
                if (ParentCommandArguments.TryGetValue("SourceVariable", out entityObj) && entityObj != null && Entity == entityObj)
                {
                    ParentCommandArguments.TryGetValue("SourceRegion", out region);
                    // A source variable is searched among the region's outputs, so the replayed
                    // lookup finds the variable the transfer reads from.
                    inputOutput = InputOutput.Output;
                }
                else if (ParentCommandArguments.TryGetValue("TargetVariable", out entityObj) && entityObj != null && Entity == entityObj)
                {
                    ParentCommandArguments.TryGetValue("TargetRegion", out region);
                    // A target variable is searched among the region's inputs.
                    inputOutput = InputOutput.Input;
                }

                // The lookup is journalled only if the region from the parent command really
                // exposes the variable in that direction. Otherwise the query stays null, because
                // a region-plus-name lookup would not find it on replay.
                if (region != null && DataTransferUtilities.RegionHasVariable((DataReference) region, Entity, inputOutput))
                {
                    SystemCouplingVariable variable = context.Project.TryBind<SystemCouplingVariable>(Entity);
                    query = new CommandReference(typeof(GetVariable));
                    // A variable is identified by its region and internal name, not by the
                    // container, because names are only unique within a region.
                    args.Add("Region", (DataReference) region);
                    args.Add("Name", variable.InternalName);
                }
            }
        }

        /// <summary>
        /// Helper to get Datatransfer.
        /// </summary>
        /// <param name="context"> Query Context. </param>
        /// <param name="query"> Command reference. </param>
        /// <param name="args"> Dictionary to hold the queried entities. </param>
        private void GetDataTransfer(IQueryContext context, ref CommandReference query, ArgumentDictionary args)
        {
            // Data transfers are looked up by their Name within the container.
            query = new CommandReference(typeof(GetDataTransfer));
            DataTransferEntity transfer = context.Project.TryBind<DataTransferEntity>(Entity);
            args.Add("Container", Container);
            args.Add("Name", transfer.Name);
        }

        /// <summary>
        /// Helper to get DataTransferSettings.
        /// </summary>
        /// <param name="context"> Query Context. </param>
        /// <param name="query"> Command reference. </param>
        /// <param name="args"> Dictionary to hold the queried entities. </param>
        private void GetDataTransferSettings(IQueryContext context, ref CommandReference query, ArgumentDictionary args)
        {
            query = new CommandReference(typeof(GetDataTransferSettings));
            // Settings are identified only through the data transfer that owns them, so the owning
            // transfer's reference is the sole argument.
            using (context.ContainerReadLock(Entity.Container))
            {
                args.Add("DataTransfer", DataTransferUtilities.GetDataTransferReferenceForSettings(Entity));
            }
        }

        /// <summary>
        /// Helper to get solution properties.
        /// </summary>
        /// <param name="context"> Query Context. </param>
        /// <param name="query"> Command reference. </param>
        /// <param name="args"> Dictionary to hold the queried entities. </param>
        private void GetSolutionProperties(IQueryContext context, ref CommandReference query, ArgumentDictionary args)
        {
            // Solution component properties are a single item per container, so the container
            // alone identifies them.
            query = new CommandReference(typeof(GetSolutionComponentProperties));
            using (context.ContainerReadLock(Entity.Container))
            {
                args.Add("Container", Container);
            }
        }

        /// <summary>
        /// Helper to get Analysis settings.
        /// </summary>
        /// <param name="query"> Command reference. </param>
        /// <param name="args"> Dictionary to hold the queried entities. </param>
        private void GetAnalysisSettings(ref CommandReference query, ArgumentDictionary args)
        {
            // Analysis settings exist once per container, so only the container is journalled.
            query = new CommandReference(typeof(GetAnalysisSettings));
            args.Add("Container", Container);
        }

        /// <summary>
        /// Helper to get expert settings.
        /// </summary>
        /// <param name="query"> Command reference. </param>
        /// <param name="args"> Dictionary to hold the queried entities. </param>
        private void GetExpertSettings(ref CommandReference query, ArgumentDictionary args)
        {
            // Expert settings exist once per container, so only the container is journalled.
            query = new CommandReference(typeof(GetExpertSettings));
            args.Add("Container", Container);
        }

        /// <summary>
        /// Helper to get intermediate results controls.
        /// </summary>
        /// <param name="query"> Command reference. </param>
        /// <param name="args"> Dictionary to hold the queried entities. </param>
        private void GetIntermediateResultFilesOutputControls(
            ref CommandReference query,
            ArgumentDictionary args)
        {
            // Intermediate result file output controls are looked up through the restart data
            // output controls command, with the container as the only argument.
            query = new CommandReference(typeof(GetIntermediateRestartDataOutputControls));
            args.Add("Container", Container);
        }

        /// <summary>
        /// Helper to get Sequence controls.
        /// </summary>
        /// <param name="query"> Command reference. </param>
        /// <param name="args"> Dictionary to hold the queried entities. </param>
        private void GetSequenceControls(ref CommandReference query, ArgumentDictionary args)
        {
            // Sequence controls are identified by the container alone.
            query = new CommandReference(typeof(GetSequenceControls));
            args.Add("Container", Container);
        }

        /// <summary>
        /// Helper to get debug output controls.
        /// </summary>
        /// <param name="query"> Command reference. </param>
        /// <param name="args"> Dictionary to hold the queried entities. </param>
        private void GetDebugOutputControls(ref CommandReference query, ArgumentDictionary args)
        {
            // Debug output controls are identified by the container alone.
            query = new CommandReference(typeof(GetDebugOutputControls));
            args.Add("Container", Container);
        }

        /// <summary>
        /// Helper to get chart variables.
        /// </summary>
        /// <param name="context"> Query Context. </param>
        /// <param name="query"> Command reference. </param>
        /// <param name="args"> Dictionary to hold the queried entities. </param>
        private void GetChartVariable(IQueryContext context, ref CommandReference query, ArgumentDictionary args)
        {
            // Binding the variable and walking to its chart both happen under the read lock, so
            // the chart found is the one containing the variable at that moment.
            using (context.ContainerReadLock(Entity.Container))
            {
                ChartVariableEntity variable = context.Project.TryBind<ChartVariableEntity>(Entity);
                ConvergenceChartEntity chart = variable.ContainingChartEntity;
                query = new CommandReference(typeof(GetChartVariable));
                args.Add("ConvergenceChart", chart.GetDataReference());
                // A chart variable is identified by its chart and its qualified name.
                args.Add("QualifiedName", variable.QualifiedName);
            }
        }

        /// <summary>
        /// Helper to get SolutionInformationEntity.
        /// </summary>
        /// <param name="context"> Query Context. </param>
        /// <param name="query"> Command reference. </param>
        /// <param name="args"> Dictionary to hold the queried entities. </param>
        private void GetSolutionInformation(IQueryContext context, ref CommandReference query, ArgumentDictionary args)
        {
            // Solution information is looked up by name within the container.
            query = new CommandReference(typeof(GetSolutionInformation));
            SolutionInformationEntity solutionInformation = context.Project.TryBind<SolutionInformationEntity>(Entity);
            args.Add("Container", Container);
            args.Add("Name", solutionInformation.Name);
        }

        private void GetAxisContinuous(IQueryContext context, ref CommandReference query, ArgumentDictionary args)
        {
            ConvergenceChartEntity chart = null;
            // The chart owning the axis is found under the container's read lock; the axis itself
            // is then compared against the chart's two axis slots.
            using (context.ContainerReadLock(Entity.Container))
            {
                chart = Utilities.GetChartFromAxis(context, Entity);
            }

            string name = string.Empty;
            // An axis is journalled by the slot it fills in its chart, "AxisX" or "AxisY", rather
            // than by its own name. X is checked first.
            if (chart.AxisX == Entity)
            {
                name = "AxisX";
            }
            else if (chart.AxisY == Entity)
            {
                name = "AxisY";
            }

            query = new CommandReference(typeof(GetAxisContinous));
            // The chart's data reference is journalled alongside the slot name so that the
            // replayed lookup can reach the axis from its chart.
            args.Add("ConvergenceChart", chart.GetDataReference());
            args.Add("Name", name);
        }
    }
}
