/*
 * Serves as the abstract base for coupling components, each tied to one data container, and leaves
 * refresh, update, reset, clean and disposal to subclasses. The two shared operations, delete
 * preparation and input data transfer source processing, both take the first data reference of
 * type "CouplingConnectionsDataObject" under the container, bind it, and hand the work to that
 * object. Disposal follows the Dispose(bool) pattern.
 */
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities;
using System;

namespace Melmedex.MultiphysicsCoupling.Core.Core
{
    public abstract class CouplingComponent : IDisposable
    {
        /// <summary>
        /// Container whose data references are searched for the connections object.
        /// </summary>
        protected DataContainerReference container;

        abstract internal void Refresh(IFullContext context, SourceContainerDictionary modifiedUpstreamContainers);
        abstract internal void Update(IFullContext context);
        abstract internal void Reset(IFullContext context);

        abstract internal void Clean(IFullContext context);

        abstract protected void Dispose(bool disposing);

        internal CouplingComponent(DataContainerReference container)
        {
            this.container = container;
        }

        public void Dispose()
        {
            // Subclasses release resources in their Dispose(bool) override; finalization is then
            // suppressed.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        internal virtual void PrepareForDelete(IFullContext context)
        {
            DataReference couplingConnectionsReference = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, container, "CouplingConnectionsDataObject"));
            // The write lock on the connections object's container covers binding and preparation,
            // and the using block releases it even on exceptions.
            using (context.ContainerWriteLock(couplingConnectionsReference.Container))
            {
                CouplingConnectionsDataObject couplingConnections = context.Project.TryBind<CouplingConnectionsDataObject>(couplingConnectionsReference);
                couplingConnections.PrepareForContainerDelete();
            }
        }

        internal virtual void ProcessInputDataTransferSources(IFullContext context, SourceContainerDictionary sourceContainers)
        {
            DataReference couplingConnectionsReference = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, container, "CouplingConnectionsDataObject"));
            // Unlike PrepareForDelete, this binds without taking a container write lock and uses
            // Bind rather than TryBind.
            CouplingConnectionsDataObject couplingConnections = context.Project.Bind<CouplingConnectionsDataObject>(couplingConnectionsReference);
            couplingConnections.ProcessInputDataTransferSources(sourceContainers);
        }
    }
}
