/*
 * Implements a hidden command that copies a simulation results container, or builds a new one when
 * the physics type has changed. ExecuteCommand first compares the physics type derived from
 * AllSystemProperties with the "PhysicsType" attribute stored on the source container's system. If
 * they differ, it creates a fresh results container and reports it through CreatedContainer, and
 * no duplication runs. Otherwise HandleDuplicate picks one of three duplicate operations from
 * CanDestroySourceData and the shared static duplicate type. A shared static batch-replace flag is
 * cleared whenever either path throws.
 */
using System;
using System.Collections.Generic;
using Melmedex.ProjectSchematic;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Utilities;

namespace Melmedex.Simulation.Core.Commands
{
    [Command("DuplicateResults", Exposure = ExposureLevel.Hidden, Namespace="Mechanical")]
    public class DuplicateResults : CommandHelper
    {
        [Parameter]
        public string Name;
        [Parameter]
        public DataContainerReference Container;
        [Parameter]
        public Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap;
        [Parameter(IsReturnValue = true)]
        public Output<DataContainerReference> CreatedContainer;
        [Parameter]
        public bool CanDestroySourceData;
        [Parameter]
        public SystemPropertyDictionary AllSystemProperties;

        /// <summary>
        /// The order matters: when CreateOperation makes a new container it returns true, and the
        /// duplicate step is skipped entirely.
        /// </summary>
        public override void ExecuteCommand(IFullContext context)
        {
            try
            {
                if (CreateOperation(context)) return;
                HandleDuplicate(context);
            }
            catch (Exception)
            {
                // Clears the shared static flag before rethrowing, so a failed run does not leave
                // it set for whatever runs next.
                Addin.StaticHelper.InBatchModelReplaceWithOperation = false;
                throw;
            }
        }

        public override void ValidateArguments(IFullContext context)
        {
            // validate that the container is a result container
            var containerType = context.Project.GetContainerType(Container);
            // This is an exact string match on the container type, so any other container type is
            // rejected with an exception.
            if (!containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationResults"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        private void HandleDuplicate(IFullContext context)
        {
            // Create the specific operation based on the parameters
            IDuplicateOperation operation;
            // CanDestroySourceData takes precedence over the static type. If it is true, the
            // replace operation is chosen even when the type is DuplicateModel.
            if (CanDestroySourceData)
            {
                operation = new DuplicateResultsForReplaceFromModel(this, context);
            }
            else if (Addin.StaticHelper._DuplicateType == DuplicateType.DuplicateModel)
            {
                operation = new DuplicateResultsForDuplicateFromModel(this, context);
            }
            else
            {
                operation = new DuplicateResultsForDuplicateFromSetup(this, context);
            }

            // Execute the duplicate operation
            operation.Duplicate();
        }

        /// <summary>
        /// Returns true only when a new container was created. The attribute lookup throws if the
        /// system has no "PhysicsType" entry.
        /// </summary>
        private bool CreateOperation(IFullContext context)
        {
            // Check if the analysis type (physics type) of the Results and Solutions Container is being changed
            // if it is, then create a new container
            var physicsType = Addin.GetPhysicsType(AllSystemProperties);

            var systemReference = ProjectHierarchyHelpers.GetSystemReferenceFromContainerReference(context, Container);

            var resultCacheAttributes = DataModelHelper.GetProperty<Dictionary<string, string>>(context, systemReference,
                "Attributes");

            // For example, if the stored attribute holds one physics type and the properties now
            // yield another, the container is rebuilt instead of copied.
            if (physicsType != resultCacheAttributes["PhysicsType"])
            {
                CreateNewResultsContainer(context);
                return true;
            }
            return false;
        }


        private void CreateNewResultsContainer(IFullContext context)
        {
            DataReference parentSystemReference = null;
            // A null or empty map leaves the parent null. Otherwise the parent system is taken
            // from a container among the map's values.
            if (UpstreamContainerMap != null && UpstreamContainerMap.Values.Count != 0)
            {
                parentSystemReference = ProjectHierarchyHelpers.GetSystemReferenceFromContainerReference(context, ListOperations.First<DataContainerReference>(UpstreamContainerMap.Values));
            }

            var outputValue = new Output<DataContainerReference>();
            // Using Invokeandwait since CreateResultsContainer is async invoke
            CreateResultsContainerInvoker.InvokeAndWait(context, Name, parentSystemReference, outputValue, AllSystemProperties);
            // Passes the container produced by the invoker on to CreatedContainer, which is the
            // command's return value.
            Output.SetIfNotNull(CreatedContainer, outputValue.Get());
        }
    }
}
