using System.Collections.Generic;
using System.Linq;
using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Update;
using Melmedex.Utilities;
using DataReference = Melmedex.Core.DataModel.DataReference;

namespace Melmedex.MultiphysicsCoupling.Core.Core
{
    /// <summary>
    /// Component that represents a coupling solution container
    /// </summary>
    public class CouplingSolutionComponent : CouplingComponent
    {
        /// <summary>
        /// This lock is static, so it is shared by every solution component and serialises access
        /// to the running flag and update options across all of them.
        /// </summary>
        private static readonly object syncRoot = new object();

        private bool disposed;

        private bool solutionIsRunning;

        /// <summary>
        /// Update reads this field directly and does not go through the locked UpdateOptions
        /// property.
        /// </summary>
        private UpdateOptions updateOptions;

        /// <summary>
        /// solution handler for the coupling solution
        /// </summary>
        internal SolutionHandler SolutionHandler;

        /// <summary>
        /// Command result
        /// </summary>
        internal CommandAsyncResult CommandResult;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="container">The Data container owning this component</param>
        public CouplingSolutionComponent(DataContainerReference container)
            : base(container)
        {
            // Each solution component owns one files handler for its container. PrepareForDelete
            // or Dispose releases it and sets it to null.
            this.FilesHandler = new FilesHandler(container);
        }

        /// <summary>
        /// Solution files handler for the coupling solution
        /// </summary>
        internal FilesHandler FilesHandler { get; private set; }

        /// <summary>
        /// bool indicating whether the Coupled Emgine is running
        /// </summary>
        internal bool SolutionIsRunning
        {
            get
            {
                bool returnFlag;
                // The lock makes this flag readable and writable across threads, such as a coupled
                // update running alongside UI queries.
                lock (syncRoot)
                {
                    returnFlag = solutionIsRunning;
                }

                return returnFlag;
            }

            set
            {
                lock (syncRoot)
                {
                    solutionIsRunning = value;
                }
            }
        }

        /// <summary>
        /// Update options
        /// </summary>
        internal UpdateOptions UpdateOptions
        {
            get
            {
                UpdateOptions returnUpdateOptions;
                lock (syncRoot)
                {
                    returnUpdateOptions = this.updateOptions;
                }

                return returnUpdateOptions;
            }

            set
            {
                lock (syncRoot)
                {
                    this.updateOptions = value;
                }
            }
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
            // A solution container is expected to carry at most one solution connections object,
            // so only the first is used. With none found, the refresh does nothing.
            IEnumerable<DataReference> solutionConnectionReferences = ProjectSchematicHelper.GetDataReferencesByType(context, this.container, "SolutionConnectionsDataObject");
            DataReference solutionConnections = ListOperations.TryFirst(solutionConnectionReferences);
            if (solutionConnections != null)
            {
                var solutionConnectionsDataObject = context.Project.Bind<SolutionConnectionsDataObject>(solutionConnections);
                solutionConnectionsDataObject.Refresh(context, modifiedUpstreamContainers);
            }
        }

        /// <summary>
        /// Updates the coupling component
        /// </summary>
        /// <param name="context">The context needed to interface with the framework</param>
        internal override void Update(IFullContext context)
        {
            // The options stored by the last UpdateOptions assignment are passed through, and they
            // may be null.
            IEnumerable<DataReference> solutionConnectionReferences = ProjectSchematicHelper.GetDataReferencesByType(context, this.container, "SolutionConnectionsDataObject");
            DataReference solutionConnections = ListOperations.TryFirst(solutionConnectionReferences);
            if (solutionConnections != null)
            {
                var solutionConnectionsDataObject = context.Project.Bind<SolutionConnectionsDataObject>(solutionConnections);
                solutionConnectionsDataObject.Update(context, this.updateOptions);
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
            // Reset and Clean both do nothing when the container has no solution connections
            // object.
            IEnumerable<DataReference> solutionConnectionReferences = ProjectSchematicHelper.GetDataReferencesByType(context, this.container, "SolutionConnectionsDataObject");
            DataReference solutionConnections = ListOperations.TryFirst(solutionConnectionReferences);
            if (solutionConnections != null)
            {
                var solutionConnectionsDataObject = context.Project.Bind<SolutionConnectionsDataObject>(solutionConnections);
                solutionConnectionsDataObject.Reset(context);
            }
            
        }

        /// <summary>
        /// Resets the coupling component to a clean or not being used state
        /// Intended to be used when the component is being unlocked for editing the project in Workbench
        /// </summary>
        /// <param name="context">The context needed to interface with the framework</param>
        internal override void Clean(IFullContext context)
        {
            IEnumerable<DataReference> solutionConnectionReferences = ProjectSchematicHelper.GetDataReferencesByType(context, this.container, "SolutionConnectionsDataObject");
            DataReference solutionConnections = ListOperations.TryFirst(solutionConnectionReferences);
            if (solutionConnections != null)
            {
                var solutionConnectionsDataObject = context.Project.Bind<SolutionConnectionsDataObject>(solutionConnections);
                // Client containers are cleaned before the connections object itself.
                solutionConnectionsDataObject.CleanClientContainers(context);
                solutionConnectionsDataObject.Clean(context);
            }
        }

        /// <summary>
        /// Prepares the solution component for deletion
        /// </summary>
        /// <param name="context">The context needed to interface with the framework</param>
        internal override void PrepareForDelete(IFullContext context)
        {
            // The base preparation runs before the files handler is released. Setting the handler
            // to null stops Dispose from releasing it a second time.
            base.PrepareForDelete(context);
            this.FilesHandler.Dispose();
            this.FilesHandler = null;
        }

        /// <summary>
        /// IDisposable Dispose implementation
        /// </summary>
        /// <param name="disposing">Indicates whether the method is being called from the ObjectModel's Dispose or Finalize</param>
        protected override void Dispose(bool disposing)
        {
            // Dispose can be reached from Dispose and from finalization, and this lock keeps two
            // concurrent calls from releasing the same handlers twice.
            lock (this)
            {
                // Managed handlers are released only on an explicit dispose and only once. The
                // finalizer path just marks the component as disposed.
                if (disposing && !this.disposed)
                {
                    if (this.SolutionHandler != null)
                    {
                        this.SolutionHandler.Dispose();
                        this.SolutionHandler = null;
                    }

                    if (this.FilesHandler != null)
                    {
                        this.FilesHandler.Dispose();
                        this.FilesHandler = null;
                    }
                }
                
                this.disposed = true;
            }
        }
    }
}
