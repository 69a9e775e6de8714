/*
 * Builds a new setup container in the project and returns its reference. A data object container
 * is created, given the entity types it needs and added to the project. Under a write lock it is
 * then filled with the setup, CDB, database, results and solver data objects plus the settings
 * helpers. After the lock is released, the setup object is loaded from preferences and the
 * reference is set on the optional output.
 */
namespace Melmedex.MELMEDEX.Commands
{
    using System.Reflection;


    using Melmedex.MELMEDEX.Core;
    using Melmedex.MELMEDEX.DataModel;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Addins.Infrastructure.Solving.Data;
    using Melmedex.Addins.Infrastructure.Solving.Utilities;
    using Melmedex.MELMEDEX.Core.DataModel;
    using Melmedex.MELMEDEX.Core.DataTransfer;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.ParameterManager.Commands;
    using Melmedex.ParameterManager.Queries;
    using Melmedex.ProjectSchematic.Queries;

    /// <summary>
    /// Creates a container with a setup data object and returns the new container.
    /// </summary>
    [Command("CreateSetupContainer", Namespace = "MAPDL", Exposure = ExposureLevel.Restricted)]
    public class CreateSetupContainerCommand : ICommand
    {
        /// <summary>
        /// The name of the new container.
        /// </summary>
        [Parameter]
        public string Name { get; set; }

        /// <summary>
        /// The newly created container.
        /// </summary>
        [Parameter]
        public Output<DataContainerReference> CreatedContainer { get; set; }

        /// <summary>
        /// Executes the the command.
        /// </summary>
        /// <param name="context">The context.</param>
        public void Execute(IFullContext context)
        {
            // Each container has its own data object container
            var container = new DataObjectContainer("Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup");
            // Entity types from the assembly that defines SolverTask are registered before the
            // container is added to the project and before any object is created in it.
            container.AddEntityTypesFromAssembly(Assembly.GetAssembly(typeof(SolverTask)));

            // Locking and the output both use the returned reference rather than the
            // DataObjectContainer itself.
            var containerRef = context.Project.AddContainer(container, Name, Melmedex.MELMEDEX.Core.Addin.MelmedexMagicKey);

            // Declared outside the lock block so the setup object can still be used after the lock
            // is released.
            SetupDataObject setupObj = null;
            using (context.ContainerWriteLock(containerRef))
            {
                // data object centric
                setupObj = ContainerHelpers.CreateSetupObject(container);
                // None of these locals is read again; each object is constructed with the
                // container as its second argument.
                var cdb = new CDBDataObject("CDBDataObject", container);
                var database = new DatabaseDataObject("DatabaseDataObject", container);
                var results = new ResultsDataObject("ResultsDataObject", container);
                var solverData = new SolverDataDataObject("SolverDataDataObject", container);
                new MapdlComponentSolveSettingsEntityFactory().Create("HiddenPollingComponentSolveSettings", container);
                ExpertProperties.NewExpertProperties(container);
                ExtendedComponentSettingsForRsmDpUpdateHelpers.CreateNewInstance(container);
            }
            // Runs after the lock is released and reads each preference through
            // CurrentContext.AsWriteContext, not through the context passed in; a GPU preference
            // string other than None, AMD, NVIDIA or Intel leaves GPUAccelerator unchanged.
            ContainerHelpers.InitializeSetupObjectFromPreferences(setupObj);

            // set the results, if requested.
            if (CreatedContainer != null)
                CreatedContainer.Set(containerRef);
        }
    }
}
