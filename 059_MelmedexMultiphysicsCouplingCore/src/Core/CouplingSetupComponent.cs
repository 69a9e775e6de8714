using System;

using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.Utilities;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Update;


namespace Melmedex.MultiphysicsCoupling.Core.Core
{
    /// <summary>
    /// Component that represents a coupling setup container
    /// </summary>
    public class CouplingSetupComponent : CouplingComponent
    {
         /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="container">The Data container owning this component</param>
        public CouplingSetupComponent(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container)
            : base(container)
        {
        }
        
        /// <summary>
        /// Refreshes the coupling component
        /// </summary>
        /// <param name="context">The context needed to interface with the framework
        /// This also works as a procedure mode used to determine if the refesh is being done as part of an update procedure result
        /// </param>
        /// <param name="modifiedUpstreamContainers">Enumerable of source containers that have modified data that targets need to set
        /// their container as modified in anticipation for an update</param>
        internal override void Refresh(IFullContext context, SourceContainerDictionary modifiedUpstreamContainers)
        {
            // A setup container is expected to carry at most one participant connections object,
            // so only the first is used. With none found, the refresh does nothing.
            var participantConnectionReferences = ProjectSchematicHelper.GetDataReferencesByType(context, this.container, "CouplingPartcipantConnectionsDataObject");
            var participantConnections = ListOperations.TryFirst(participantConnectionReferences);
            if (participantConnections != null)
            {
                // Binds the data reference to its typed object so the refresh can be passed on to
                // it.
                var participantData = context.Project.Bind<ParticipantConnectionsDataObject>(participantConnections);
                participantData.Refresh(modifiedUpstreamContainers);
            }
        }

        /// <summary>
        /// Updates the coupling component
        /// </summary>
        /// <param name="context">The context needed to interface with the framework</param>
        internal override void Update(IFullContext context)
        {
            // Uses the same lookup as Refresh. When the container has no participant connections
            // object, the update does nothing.
            var participantConnectionReferences = ProjectSchematicHelper.GetDataReferencesByType(context, this.container, "CouplingPartcipantConnectionsDataObject");
            var participantConnections = ListOperations.TryFirst(participantConnectionReferences);
            if (participantConnections != null)
            {
                var participantData = context.Project.Bind<ParticipantConnectionsDataObject>(participantConnections);
                participantData.Update(context);
            }
        }

        /// <summary>
        /// Resets the coupling component to a fresh state
        /// Intended to be used when the component needs to be reset without having to go up and down schematic
        /// resets the client containers, restoring their values to the component defaults
        /// </summary>
        /// <param name="context">The context needed to interface with the framework</param>
        internal override void Reset(IFullContext context)
        {
            // Declared outside the lock so it can be validated after the write lock is released.
            SequenceControlEntity sequenceControls;
            // All deletes and re-creates run under one container write lock, so no reader sees a
            // partly reset setup.
            using (context.ContainerWriteLock(this.container))
            {
                var dataObjectContainer = (DataObjectContainer)context.Project.GetContainerObject(this.container, SCConstants.MagicKey);
                // Transfers and their settings are deleted and not re-created, so after a reset
                // the setup has no data transfers.
                dataObjectContainer.DeleteDataObjectsByType<DataTransferSettingsEntity>();
                dataObjectContainer.DeleteDataObjectsByType<DataTransferEntity>();
                dataObjectContainer.DeleteDataObjectsByType<AnalysisSettingsEntity>();
                // Each settings type is deleted before its default is created, which leaves
                // exactly one default instance of each. The constructor registers the new object
                // with the container, so the unused local is enough.
                var analysisSettings = new AnalysisSettingsEntity(SCConstants.DefaultAnalysisSettingsName, dataObjectContainer);
                dataObjectContainer.DeleteDataObjectsByType<SequenceControlEntity>();
                sequenceControls = new SequenceControlEntity(SCConstants.DefaultSequenceControlsName, dataObjectContainer);
                dataObjectContainer.DeleteDataObjectsByType<DebugOutputControls>();
                new DebugOutputControls(SCConstants.DefaultDebugOutputControlsName, dataObjectContainer);
                dataObjectContainer.DeleteDataObjectsByType<ExpertSettingsEntity>();
                new ExpertSettingsEntity(SCConstants.DefaultExpertSettingsName, dataObjectContainer);
                // Setup transfer data is cleared last and, like the transfers, is not re-created.
                dataObjectContainer.DeleteDataObjectsByType<CouplingSetupTransferData>();
            }

            //trigger any event specific to resetting the setup cells
            sequenceControls.Validate();
        }

        /// <summary>
        /// The setup cell generates no files, so there is nothing to clean.
        /// </summary>
        internal override void Clean(IFullContext context)
        {
        }

        /// <summary>
        /// IDisposable Dispose implementation
        /// </summary>
        /// <param name="disposing">Indicates whether the method is being called from the ObjectModel's Dispose or Finalize</param>
        protected override void Dispose(bool disposing)
        {
        }
    }
}
