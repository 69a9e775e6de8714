/*
 * Supplies mesh-assembly options for one data container, reading the project data model each time
 * a property is read. The unit system and the grouping flag come from the container's first
 * "GeneralMeshAssemblyProperties" data reference; if there is none, they fall back to metres and
 * to true. The two output paths share one directory and base name, both derived from the
 * container's system id. The instance owns a callback context and releases it on Dispose.
 */
using Melviren.ModelConverter.RemoteLib.AddinWorkflow;
using System;
using System.IO;

namespace Melmedex.Meshing.Core.Commands.Refresh.MeshAssembly
{
    public class AssemblyOptionsProvider : IAssemblyOptionsProvider, IDisposable
    {
        private readonly Melmedex.Core.Commands.IFullContext context;
        private readonly Melmedex.Core.DataModel.ProjectSystem.DataContainerReference containerReference;
        private readonly bool preview;

        private bool disposed;

        public AssemblyOptionsProvider(Melmedex.Core.Commands.IFullContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference containerReference, bool preview)
        {
            // A separate callback context is created and owned by this instance, so Dispose(true)
            // releases that context rather than the caller's.
            this.context = context.CreateCallbackContext();
            this.containerReference = containerReference;
            this.preview = preview;
            this.disposed = false;
        }

        public string TargetUnitSystem
        {
            get
            {
                // This is the fallback when the container has no GeneralMeshAssemblyProperties
                // data, in which case the unit system returned is the one for "m".
                string length_unit = "m";

                var dataRef = Utilities.ListOperations.TryFirst(Addins.Infrastructure.StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(
                    context: context, containerReference: containerReference, typeName: "GeneralMeshAssemblyProperties"));
                if (dataRef != null)
                {
                    length_unit = Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<string>(context, dataRef, "LengthUnit");
                }

                return Addin.GetUnitSystemForLengthUnit(length_unit);
            }
        }
        public bool Preview => this.preview;
        public bool GroupObjectsBySource
        {
            get
            {
                // Grouping stays on unless a properties object exists and its GroupObjectsBySource
                // value says otherwise.
                bool group = true;

                var dataRef = Utilities.ListOperations.TryFirst(Addins.Infrastructure.StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(
                    context: context, containerReference: containerReference, typeName: "GeneralMeshAssemblyProperties"));
                if (dataRef != null)
                {
                    group = Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<bool>(context, dataRef, "GroupObjectsBySource");
                }

                return group;
            }
        }
        public string OutputPmdbFilePath
        {
            get
            {
                // ChangeExtension replaces any text after the last dot. For a system id "S", the
                // path becomes dir/S.pmdb, but an id "S.1" would become dir/S.pmdb too.
                var system_id = ProjectHierarchyHelpers.GetSystemIDForContainer(context, containerReference);
                var dir = Addin.GetAssembledModelDirForSystemId(context, system_id);
                return Path.ChangeExtension(Path.Combine(dir, system_id), ".pmdb");
            }
        }
        public string OutputMeshFilePath
        {
            get
            {
                var system_id = ProjectHierarchyHelpers.GetSystemIDForContainer(context, containerReference);
                var dir = Addin.GetAssembledModelDirForSystemId(context, system_id);
                // This follows the same rule as OutputPmdbFilePath with ".acmo", so both files
                // always sit side by side under the same base name.
                return Path.ChangeExtension(Path.Combine(dir, system_id), ".acmo");
            }
        }
        public bool AssembleGeometry { get; set; }
        public bool AssembleMesh { get; set; }

        ~AssemblyOptionsProvider()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes repeated calls do nothing. The context is released only on the
        /// explicit Dispose path, because managed objects may already be finalized when the
        /// finalizer runs.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.context.Dispose();
                }
            }
            this.disposed = true;
        }
    }
}
