/*
 * Imports a mesh file into the selected mesh cell and decides when an "Import Mesh File..." item
 * may appear. The class serves plain mesh cells itself and exposes static helpers that the CFX,
 * Fluent and Polyflow variants call. Among the four classes the visibility tests cannot all pass
 * for one cell: this class needs the CFX, Fluent and Polyflow tests all false, and each variant
 * needs exactly its own test true, so at most one item shows. InvokeCore picks the mesh type from
 * the cell, falls back to the file extension, then runs the local or repository import command.
 */
namespace Melmedex.Meshing.GUI
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Locale;
    using Melmedex.Meshing.Core;
    using Melmedex.Meshing.Core.Commands;
    using Melmedex.Meshing.Core.DataModel;
    using Melmedex.Meshing.Core.DataModel.StringConstants;
    using Melmedex.ProjectSchematic.Queries;
    using Melmedex.UI;
    using Melmedex.UI.Attributes;
    using Melmedex.UI.Standard;
    using Melmedex.Utilities.Collections;
    using System.Collections.Generic;
    using TargetAttributes = Melmedex.UI.Attributes;
    using Melmedex.Core.FileManagement;
    using Melmedex.Addins.Infrastructure.StaticHelpers;

    [GuiOperation("Import Mesh File...")]
    [ContextMenu(Priority = 4.7f)]
    [RecentlyUsedFiles("MeshFile", HasBrowse = true, HasRepository = true)]
    public class GeneralRecentlyUsedFileOperation : RecentlyUsedFilesOperation
    {
        /// <summary>
        /// Shown only for a mesh cell that none of the CFX, Fluent or Polyflow tests claims, and
        /// only when IsVisible also allows it.
        /// </summary>
        public override void GuiItemCallBack(GuiInformationContext context)
        {
            SystemTypeObject systemTypeObject = GetSystemTypeObject(context);
            if (systemTypeObject == null)
            {
                context.Visible = false;
                return;
            }
            context.Visible = IsVisible(context)
                && Addin.IsMeshCell(systemTypeObject)
                && !Addin.IsCFXMeshCell(systemTypeObject)
                && !Addin.IsFluentMeshCell(systemTypeObject)
                && !Addin.IsPolyflowMeshCell(systemTypeObject);
        }

        public override string GetFileFilter(GuiOperationContext context)
        {
            return StaticGUIStrings.sc_SelectionFilterImportMeshFiles;
        }

        public override void Invoke(GuiOperationContext context)
        {
            using (new StatusBarMessageHelper(context, this, Message.Format("Importing mesh...")))
            {
                string path = GetPath();
                DataReference repositoryFile = GetRepositoryFile();
                InvokeCore(context, path, repositoryFile);
                // The list key "MeshFile" matches the RecentlyUsedFiles attribute, so this import
                // reappears only in this class's list.
                RecentlyUsedFilesManager.AddFile(path, repositoryFile, "MeshFile");
            }
        }

        /// <summary>
        /// A non-null repoFile takes precedence, and localFile is then ignored. The cell's own type
        /// wins over the file name except for CFX or Any. For example, a Fluent cell imports as
        /// Fluent whatever the extension, while a CFX cell lets the extension decide.
        /// </summary>
        internal static void InvokeCore(GuiOperationContext context, string localFile, DataReference repoFile)
        {
            MeshFileType meshType = GetMeshFileType(context);

            // For a repository entry, the path used for the extension check is read from its
            // "LocalLocation" property rather than from the browsed path.
            string filePath = repoFile != null ? DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, repoFile, "LocalLocation") : localFile;

            if (meshType == MeshFileType.CFX || meshType == MeshFileType.Any)
                meshType = Addin.GetMeshTypeByExtension(filePath);

            DataContainerReference meshContainer = Addin.GetModelDataContainer(context.View, context.Project);
            // Local files are imported by path. Repository entries pass the DataReference itself,
            // with filePath used only to choose the type.
            if (repoFile == null)
                ImportMesh.InvokeAndWait(context.CommandContext, meshContainer, filePath, meshType);
            else
                ImportRepositoryMesh.InvokeAndWait(context.CommandContext, meshContainer, repoFile, meshType);
        }

        /// <summary>
        /// Each check below can only veto the item, in this order: missing container or system
        /// type, not a mesh or repository cell, more than one outgoing component, a solver-mesh
        /// outgoing connection, generated outputs or extra consumers on the first geometry source,
        /// and a loaded model id. Any exception also yields false after tracing.
        /// </summary>
        internal static bool IsVisible(GuiInformationContext gui)
        {
            IQueryContext query = gui.QueryContext;
            try
            {
                var dataContainerReference = Addin.GetModelDataContainer(gui.View, query.Project);
                if (dataContainerReference == null) return false;

                var dataObjectContainer = (DataObjectContainer)query.Project.GetContainerObject(dataContainerReference, MeshingStringConstants.szMagicKey);
                if (dataObjectContainer == null) return false;

                var systemTypeObj = Addin.GetDataObject<SystemTypeObject>(dataObjectContainer);
                if (systemTypeObj == null) return false;

                // Check if the cell is a mesh cell or a Mesh Repository cell
                bool isMeshCell = Addin.IsMeshCell(systemTypeObj);
                // A cell identified as an imported mesh returns true at once, skipping the
                // connection, geometry and model-id checks that follow.
                bool isMeshRepositoryCell = Melmedex.Meshing.Core.Addin.IsItAnImportedMesh(dataContainerReference, query);

                // If the cell is not a mesh or a Mesh Repository cell, return false
                if (!isMeshCell && !isMeshRepositoryCell) return false;

                // If the cell is Mesh Repository, return true
                if (isMeshRepositoryCell) return true;

                // Check if this cell is connected to other cells
                // If more than one connection is present, return false
                bool includeCachedConnections = true;
                // Cached connections are counted too. A count of 0 or 1 passes, and 2 or more
                // hides the item.
                var criteriaOutgoingComponentCount = GetComponentsForContainerQuery.InvokeAndWait(query, dataContainerReference, includeCachedConnections).Count;
                if (criteriaOutgoingComponentCount > 1)
                {
                    return false;
                }
                // A connection from this cell to any of these three solver-mesh types hides the
                // item, even when the component count above passed.
                string[] solverTypes = { "CMDBMesh", "FluentMesh", "POLYFLOWMesh" };
                if (Addin.HasAnyOutGoingConnections(dataObjectContainer, solverTypes))
                {
                    return false;
                }

                // Check if our cell is connected to any geometry cell that has already been updated - this is because we don't
                // want to allow a user to import a mesh to a target that is actually not changed due to geometry update.
                // If any geometry is connected in this way, do not enable import mesh option.
                ReadOnlyDictionary<string, List<DataContainerReference>> sources = GetSourcesForContainerQuery.InvokeAndWait(query, dataContainerReference);
                // Only sources under the "Geometry" key are inspected, and only the first entry in
                // that list. A cell with no geometry source skips straight to the model-id check.
                if (sources.ContainsKey("Geometry"))
                {
                    var geomSystemRefList = sources["Geometry"];
                    if (geomSystemRefList.Count > 0)
                    {
                        // Only the first connected geometry is checked
                        var geomSystemReference = geomSystemRefList[0];
                        if (geomSystemReference != null)
                        {
                            // Check the last time when the outputs of the geometry system were generated.
                            // If this is not 0, the outputs exist, so disable this option.
                            var lastTime = query.Project.GetOutputsLastGeneratedTime(geomSystemReference);
                            if (lastTime != 0)
                            {
                                return false;
                            }

                            // Check if the geometry component is connected to other systems.
                            // If it is, then disable the mesh import so as to avoid confusion amongst connecting mesh to multiple systems
                            // using different geometry states.
                            var geomSourceList = GetComponentsForContainerQuery.InvokeAndWait(query, geomSystemReference, includeCachedConnections);
                            if (geomSourceList.Count > 1)
                            {
                                return false;
                            }
                        }
                    }
                }

                // A missing model-level object keeps the item visible. When the object exists,
                // only a ModelId of -1 keeps it visible.
                var meshDataObject = Addin.GetDataObject<Core.DataModel.ModelLevelDataObject>(dataObjectContainer);
                if (meshDataObject != null)
                {
                    if (meshDataObject.ModelId != -1)
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (System.Exception exception)
            {
                // The exception text is traced only when exception tracing is enabled. The item is
                // hidden either way.
                AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, exception.ToString());
                return false;
            }
        }

        /// <summary>
        /// Follows the same container, then object-container, then system-type lookup as IsVisible
        /// and GetMeshFileType, and returns null at the first missing link.
        /// </summary>
        internal static SystemTypeObject GetSystemTypeObject(GuiInformationContext gui)
        {
            IQueryContext query = gui.QueryContext;
            DataContainerReference dataContainerReference = Addin.GetModelDataContainer(gui.View, query.Project);
            if (dataContainerReference == null) return null;

            DataObjectContainer dataObjectContainer = (DataObjectContainer)query.Project.GetContainerObject(dataContainerReference, MeshingStringConstants.szMagicKey);
            if (dataObjectContainer == null) return null;

            var systemTypeObj = Addin.GetDataObject<SystemTypeObject>(dataObjectContainer);
            if (systemTypeObj == null) return null;

            return systemTypeObj;
        }

        /// <summary>
        /// Any missing lookup step, or a cell that is not a mesh cell, gives Any. The type tests
        /// run Fluent, then Polyflow, then CFX, so a cell matching several tests resolves to the
        /// first of these.
        /// </summary>
        private static MeshFileType GetMeshFileType(GuiOperationContext context)
        {
            DataContainerReference dataContainerReference = Addin.GetModelDataContainer(context.View, context.Project);
            if (dataContainerReference == null) return MeshFileType.Any;

            DataObjectContainer dataObjectContainer = (DataObjectContainer)context.Project.GetContainerObject(dataContainerReference, MeshingStringConstants.szMagicKey);
            if (dataObjectContainer == null) return MeshFileType.Any;

            var systemTypeObj = Addin.GetDataObject<SystemTypeObject>(dataObjectContainer);
            if (systemTypeObj == null) return MeshFileType.Any;

            if (!Addin.IsMeshCell(systemTypeObj)) return MeshFileType.Any;

            if (Addin.IsFluentMeshCell(systemTypeObj))
            {
                return MeshFileType.Fluent;
            }
            if (Addin.IsPolyflowMeshCell(systemTypeObj))
            {
                return MeshFileType.POLYFLOW;
            }
            if (Addin.IsCFXMeshCell(systemTypeObj))
            {
                return MeshFileType.CFX;
            }

            // With no type flag set, the cell's outgoing connection index decides: 1 maps to
            // Fluent, 2 to CFX and 3 to POLYFLOW.
            string[] solverTypes = { "CMDBMesh" };
            int outgoingComponentIdx = 0;
            outgoingComponentIdx = Addin.getOutgoingComponentIdx(dataObjectContainer, solverTypes);
            // An index of 0 or below, or one above 3, falls through to Any, which InvokeCore later
            // replaces with the extension-based type.
            if (outgoingComponentIdx > 0)
            {
                if (outgoingComponentIdx == 1)
                    return MeshFileType.Fluent;
                else if (outgoingComponentIdx == 2)
                    return MeshFileType.CFX;
                else if (outgoingComponentIdx == 3)
                    return MeshFileType.POLYFLOW;
            }

            return MeshFileType.Any;
        }
    }
}
