using Melmedex.Simulation.Core.DataModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Utilities;
using System;

namespace Melmedex.Simulation.Core.Commands.Refresh
{
    /// <summary>   Mesh Assembler related options. </summary>
    /// <exclude/>
    public class AssemblyOptionsProvider : Melviren.ModelConverter.RemoteLib.AddinWorkflow.IAssemblyOptionsProvider
    {
        readonly Melmedex.Core.Commands.IFullContext _context;
        readonly Melmedex.Core.DataModel.ProjectSystem.DataContainerReference _containerReference;
        readonly bool _preview;

        private bool _disposed;

        /// <summary>   Constructor. </summary>
        /// <param name="context">                  The full context. </param>
        /// <param name="containerReference">       The container reference. </param>
        /// <param name="preview">                  True to preview. </param>
        public AssemblyOptionsProvider(Melmedex.Core.Commands.IFullContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference containerReference, bool preview)
        {
            // A separate context is created here and owned by this instance. Dispose releases it,
            // and the caller's context is never retained or disposed.
            _context = context.CreateCallbackContext();

            _containerReference = containerReference;
            _preview = preview;
            _disposed = false;
        }

        #region IAssemblyOptionsProvider interface

        /// <summary>   Gets the target unit system. </summary>
        /// <value> The target unit system. </value>
        public string TargetUnitSystem
        {
            get
            {
                // Falls back to metres when the container has no GeneralModelAssemblyProperties
                // reference. Only the first such reference is read.
                var unit = "m";
                var dr = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(_context, _containerReference, "GeneralModelAssemblyProperties"));
                if (dr != null)
                {
                    unit = DataModelHelper.GetProperty<string>(_context, dr, "LengthUnit");
                }

                return Addin.GetUnitSystemForLengthUnit(unit);
            }
        }

        /// <summary>   True to create preview. </summary>
        /// <value> True if preview, false if not. </value>
        public bool Preview
        {
            get { return _preview; }
        }

        /// <summary>   Gets a value indicating whether the group objects by source. </summary>
        /// <value> True if group objects by source, false if not. </value>
        public bool GroupObjectsBySource
        {
            get 
            {
                // Grouping by source is on unless a GeneralModelAssemblyProperties reference says
                // otherwise.
                var groupObjects = true;
                var dr = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(_context, _containerReference, "GeneralModelAssemblyProperties"));
                if (dr != null)
                {
                    groupObjects = DataModelHelper.GetProperty<bool>(_context, dr, "GroupObjectsBySource");
                }
                return groupObjects; 
            }
        }

        /// <summary>   Full pathname of the output pmdb file. </summary>
        /// <value> The full pathname of the output pmdb file. </value>
        public string OutputPmdbFilePath
        {
            get
            {
                // The system ID, directory and path are worked out again on every read, so nothing
                // is cached between calls.
                var systemId = ProjectHierarchyHelpers.GetSystemIDForContainer(_context, _containerReference);
                var filePath = Addin.GetAssembledModelDirForSystemId(_context, systemId);
                // ChangeExtension replaces anything after the last dot in the system ID. For
                // example, ID "SYS" in directory D gives D\SYS.pmdb, and "SYS.1" also gives
                // D\SYS.pmdb.
                return System.IO.Path.ChangeExtension(System.IO.Path.Combine(filePath, systemId), ".pmdb");
            }
        }

        /// <summary>   Full pathname of the output mesh file. </summary>
        /// <value> The full pathname of the output mesh file. </value>
        public string OutputMeshFilePath
        {
            get
            {
                var systemId = ProjectHierarchyHelpers.GetSystemIDForContainer(_context, _containerReference);
                var filePath = Addin.GetAssembledModelDirForSystemId(_context, systemId);
                // This uses the same base name as OutputPmdbFilePath, so the two outputs differ
                // only in extension.
                return System.IO.Path.ChangeExtension(System.IO.Path.Combine(filePath, systemId), ".acmo");
            }
        }

        /// <summary>   Gets or sets a value indicating whether the assemble geometry. </summary>
        /// <value> True if assemble geometry, false if not. </value>
        public bool AssembleGeometry { get; set; }

        /// <summary>   Gets or sets a value indicating whether the assemble mesh. </summary>
        /// <value> True if assemble mesh, false if not. </value>
        public bool AssembleMesh { get; set; }

        #endregion IAssemblyOptionsProvider interface

        #region IDisposable       

        /// <summary>
        /// The finalizer passes false, so it never touches _context and only marks the instance
        /// disposed.
        /// </summary>
        ~AssemblyOptionsProvider()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // The finalizer is suppressed because the owned context has already been released.
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                { 
                    _context.Dispose();
                }
            }

            // This flag is set even on repeat calls. _context is disposed at most once.
            _disposed = true;
        }

        #endregion IDisposable
    }
}
