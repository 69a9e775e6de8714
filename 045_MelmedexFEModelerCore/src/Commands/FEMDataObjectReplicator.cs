/*
 * Copies the finite element modeler's data objects from a source container to a destination
 * container during duplication, on top of the standard replicator. CreateDataObject declines to
 * create dynamic data objects and upstream input mesh objects. UpdateDataObject dispatches each
 * other object to a type-specific method that copies its properties through the project. For
 * file-valued properties, the referenced file is copied into the system's FEModeler add-in
 * directory and registered as a new file. That file is then associated with the destination
 * container, and the destination property is pointed at it. Plain properties are copied as they
 * are, while a few are cleared or skipped.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.FEModeler.Core.DataModel;
using Melmedex.Utilities.Collections;
using System;
using System.Collections.Generic;
using System.IO;

namespace Melmedex.FEModeler.Core.Commands
{
    public class FEMDataObjectReplicator : StandardDataObjectReplicator
    {
        /// <summary>
        /// Chooses the folder that receives copied files, either the system's add-in directory or
        /// the project temporary directory, resolved in GetDirectory.
        /// </summary>
        private enum DirectoryType
        {
            Addin,
            Temporary,
        }
        private IFullContext _context;
        /// <summary>
        /// System identifier handed to the file manager to find the active FEModeler add-in
        /// directory for copied files.
        /// </summary>
        private string _systemID;

        public FEMDataObjectReplicator(DataObjectContainer source, DataObjectContainer dest, IFullContext context, Dictionary<DataContainerReference, DataContainerReference> upstreamContainerMap, string systemID)
            : base(source, dest, context.Project)
        {
            _context = context;
            _systemID = systemID;
        }

        public override DataObject CreateDataObject(DataObjectContainer inContainer, string type, string name, DataObject fromObject)
        {
            // These are exact runtime type comparisons. Only objects whose type is exactly
            // DynamicDataObject or UpstreamInputMeshObject get null, so no destination object is
            // created for them. Derived types still reach the base class.
            if (fromObject.GetType() == typeof(DynamicDataObject))
            {
                return null;
            }
            else if (fromObject.GetType() == typeof(UpstreamInputMeshObject))
            {
                return null;
            }

            return base.CreateDataObject(inContainer, type, name, fromObject);
        }

        public override void UpdateDataObject(DataObject destObj, DataObject srcObj)
        {
            // Branches are tested with "is" in this order and the first match wins. An object of a
            // derived type therefore lands in the earliest branch whose type it matches, and
            // reordering the branches changes which method handles a subtype.
            if (srcObj is MeshObject)
            {
                UpdateMeshObject(destObj as MeshObject, srcObj as MeshObject);
            }
            else if (srcObj is ModelObject)
            {
                UpdateModelObject(destObj as ModelObject, srcObj as ModelObject);
            }
            else if (srcObj is SetupObject)
            {
                UpdateSetupObject(destObj as SetupObject, srcObj as SetupObject);
            }
            else if (srcObj is DownstreamConnectionsObject)
            {
                UpdateDownstreamConnectionsObject(destObj as DownstreamConnectionsObject, srcObj as DownstreamConnectionsObject);
            }
            else if (srcObj is EditorConnection)
            {
                UpdateEditorConnectionObject(destObj as EditorConnection, srcObj as EditorConnection);
            }
            else if (srcObj is InternalModelObject)
            {
                UpdateInternalModelObject(destObj as InternalModelObject, srcObj as InternalModelObject);
            }
            else if (srcObj is UpstreamConnectionsObject)
            {
                UpdateUpstreamConnectionsObject(destObj as UpstreamConnectionsObject, srcObj as UpstreamConnectionsObject);
            }
            else if (srcObj is ParameterHandlerObject)
            {
                UpdateParameterHandlerObject(destObj as ParameterHandlerObject, srcObj as ParameterHandlerObject);
            }
            else if (srcObj is DynamicDataObject)
            {
                UpdateParametersObject(destObj as DynamicDataObject, srcObj as DynamicDataObject);
            }
            else if (srcObj is GeometryObject)
            {
                UpdateGeometryObject(destObj as GeometryObject, srcObj as GeometryObject);
            }
            else if (srcObj is UserInputMeshObject)
            {
                UpdateUserInputMesh(destObj as UserInputMeshObject, srcObj as UserInputMeshObject);
            }
            else if (srcObj is UpstreamInputMeshObject)
            {
                // CreateDataObject never creates upstream input meshes, so an update for one is
                // treated as an error, as is any type not listed above.
                throw new System.InvalidOperationException("The UpstreamInputMeshObject objects shouldn't have been created during the duplication.");
            }
            else
            {
                throw new System.InvalidOperationException("Unknown DataObject specialization");
            }
        }

        /// <summary>
        /// Copies an existing file into the chosen directory under its own file name and returns
        /// the new path. A missing file yields "" and no copy, while a null or empty path throws.
        /// </summary>
        private string HandleFilePath(string filePath, DirectoryType directoryType)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                throw new System.ArgumentException("The file path should not be null");
            }

            if (File.Exists(filePath))
            {
                string fileName = GetFilename(directoryType, Path.GetFileName(filePath));
                File.Copy(filePath, fileName);
                return fileName;
            }
            return "";
        }

        /// <summary>
        /// Reads the file's location and type under a read lock on the file reference's container,
        /// then copies the file to the target directory. With registerNewReference, the copy is
        /// registered with the same file type, associated with the destination object's container,
        /// and stored in propertyName on the destination. Returns the copy's path, or "" when the
        /// source file does not exist, in which case nothing is copied or set.
        /// </summary>
        private string HandleFileReference(DataReference destObjRef, DataReference fileRef, string propertyName, DirectoryType directoryType, bool registerNewReference)
        {
            if (fileRef == null)
            {
                throw new System.ArgumentException("The file reference should not be null");
            }
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new System.ArgumentException("The property name should not be empty");
            }

            string fileLocation;
            DataReference fileType;
            using (_context.ContainerReadLock(fileRef.Container))
            {
                fileLocation = (string)_context.Project.GetProperty(fileRef, "Location");
                fileType = (DataReference)_context.Project.GetProperty(fileRef, "FileType");
            }

            if (File.Exists(fileLocation))
            {
                string filename = GetFilename(directoryType, Path.GetFileName(fileLocation));
                System.IO.File.Copy(fileLocation, filename);
                if (registerNewReference)
                {
                    DataReference newfileObj = RegisterFileCommand.InvokeAndWait(_context, filename, null, fileType);
                    AssociateFileWithContainerCommand.InvokeAndWait(_context, newfileObj, destObjRef.Container);
                    _context.Project.SetProperty(destObjRef, propertyName, newfileObj);
                }
                return filename;
            }
            return "";
        }

        /// <summary>
        /// Any value outside the two enum members falls through to the exception.
        /// </summary>
        private string GetDirectory(DirectoryType directoryType)
        {
            switch (directoryType)
            {
                case DirectoryType.Addin:
                    {
                        return _context.Project.FileManager.GetActiveAddinDirectoryPath(_systemID, "FEModeler");
                    }
                case DirectoryType.Temporary:
                    {
                        return _context.Project.FileManager.GetProjectTemporaryDirectoryPath();
                    }
            }
            throw new System.InvalidOperationException("Unknown Directory type");
        }

        /// <summary>
        /// Makes sure that File.Copy, which is called without overwrite, finds no file at the
        /// returned path.
        /// </summary>
        private string GetFilename(DirectoryType directoryType, string fileName)
        {
            string filePath = GetDirectory(directoryType);
            filePath += Path.DirectorySeparatorChar;
            filePath += fileName;
            if (File.Exists(filePath))
            {
                // In the temporary directory, "1" is appended after the whole name, extension
                // included, until the name is free, so "mesh.dat" becomes "mesh.dat1", then
                // "mesh.dat11". In the add-in directory the existing file is deleted instead and
                // the same path is reused.
                if (directoryType == DirectoryType.Temporary)
                {
                    return GetFilename(directoryType, fileName + "1");
                }
                else if (File.Exists(filePath)) // If the file already exists in the preferred location, delete it so that we can copy over the new file into that location.
                {
                    File.Delete(filePath);
                }
            }
            return filePath;
        }

        private void UpdateGeometryObject(GeometryObject destGeoObj, GeometryObject srcGeoObj)
        {
            // There is no property to replicate.
        }

        private void UpdateMeshObject(MeshObject destMeshObj, MeshObject srcMeshObj)
        {
            // Every property is copied as is except ACMOFile. Its file is duplicated into the
            // add-in directory and re-registered for the destination.
            ReadOnlyDictionary<string, object> srcDisplayProps = _context.Project.GetProperties(srcMeshObj.GetDataReference());
            foreach (KeyValuePair<string, Object> pair in srcDisplayProps)
            {
                switch (pair.Key)
                {
                    case "ACMOFile":
                        {
                            DataReference acmoFileReference = (DataReference)pair.Value;
                            // A null source reference clears the destination ACMOFile. For a
                            // non-null reference whose file is missing on disk,
                            // HandleFileReference returns "" and the destination ACMOFile is not
                            // written here.
                            if (acmoFileReference != null)
                            {
                                HandleFileReference(destMeshObj.GetDataReference(), acmoFileReference, "ACMOFile", DirectoryType.Addin, true);
                            }
                            else
                            {
                                _context.Project.SetProperty(destMeshObj.GetDataReference(), "ACMOFile", null);
                            }
                        }
                        break;
                    default:
                        _context.Project.SetProperty(destMeshObj.GetDataReference(), pair.Key, pair.Value);
                        break;
                }
            }
        }

        private void UpdateModelObject(ModelObject destModelObj, ModelObject srcModelObj)
        {
            ReadOnlyDictionary<string, object> machineOptionsProps = _context.Project.GetProperties(srcModelObj.GetDataReference());
            foreach (KeyValuePair<string, object> pair in machineOptionsProps)
            {
                switch (pair.Key)
                {
                    // The path properties are not copied directly because the FEMFile and RSXFile
                    // handling below sets them. Skipping them keeps a source path that is
                    // enumerated later from overwriting the new copy's path. InputMeshes is not
                    // copied at all.
                    case "InputMeshes":
                    case "FEMFilePath":
                    case "RSXFilePath":
                        break;
                    case "FEMFile":
                    case "RSXFile":
                        {
                            // Pairs each file reference with its path property: FEMFile with
                            // FEMFilePath, RSXFile with RSXFilePath.
                            string pathProperty = (pair.Key == "FEMFile") ? "FEMFilePath" : "RSXFilePath";

                            bool handled = false;
                            DataReference fileRef = pair.Value as DataReference;
                            if (fileRef != null)
                            {
                                string path = HandleFileReference(destModelObj.GetDataReference(), fileRef, pair.Key, DirectoryType.Addin, true);
                                if (!string.IsNullOrEmpty(path))
                                {
                                    _context.Project.SetProperty(destModelObj.GetDataReference(), pathProperty, path);
                                    handled = true;
                                }
                            }
                            // A null reference, a value that is not a DataReference, or a file
                            // missing on disk clears both the reference and its path on the
                            // destination.
                            if (!handled)
                            {
                                _context.Project.SetProperty(destModelObj.GetDataReference(), pair.Key, null);
                                _context.Project.SetProperty(destModelObj.GetDataReference(), pathProperty, "");
                            }
                        }
                        break;
                    case "FEMHash":
                        // do not copy the hash.
                        break;
                    default:
                        _context.Project.SetProperty(destModelObj.GetDataReference(), pair.Key, pair.Value);
                        break;
                }
            }
        }

        private void UpdateSetupObject(SetupObject destSetupObj, SetupObject srcSetupObj)
        {
            ReadOnlyDictionary<string, object> srcDisplayProps = _context.Project.GetProperties(srcSetupObj.GetDataReference());
            foreach (KeyValuePair<string, object> pair in srcDisplayProps)
            {
                switch (pair.Key)
                {
                    // These four file references are duplicated into the add-in directory. Unlike
                    // the model case, the value is cast directly, so a non-null value that is not
                    // a DataReference throws.
                    case "FEModelerFile":
                    case "MELMEDEXInputFile":
                    case "ParasolidFile":
                    case "FiniteElementModelMaterials":
                        {
                            bool handled = false;
                            DataReference fileRef = (DataReference)pair.Value;
                            if (fileRef != null)
                            {
                                string path = HandleFileReference(destSetupObj.GetDataReference(), fileRef, pair.Key, DirectoryType.Addin, true);
                                if (!string.IsNullOrEmpty(path))
                                {
                                    handled = true;
                                }
                            }
                            // A null reference or a file missing on disk leaves the destination
                            // property null.
                            if (!handled)
                            {
                                _context.Project.SetProperty(destSetupObj.GetDataReference(), pair.Key, null);
                            }
                        }
                        break;
                    default:
                        _context.Project.SetProperty(destSetupObj.GetDataReference(), pair.Key, pair.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// No downstream connection properties are replicated.
        /// </summary>
        private void UpdateDownstreamConnectionsObject(DownstreamConnectionsObject destDownConnObj, DownstreamConnectionsObject srcDownConnObj)
        {
        }

        private void UpdateEditorConnectionObject(EditorConnection destEditConnObj, EditorConnection srcEditConnObj)
        {
            ReadOnlyDictionary<string, object> editorConnectionProps = _context.Project.GetProperties(srcEditConnObj.GetDataReference());
            foreach (KeyValuePair<string, object> pair in editorConnectionProps)
            {
                // Property values are not copied. Every property the source connection has is set
                // to null on the destination.
                _context.Project.SetProperty(destEditConnObj.GetDataReference(), pair.Key, null);
            }
        }

        /// <summary>
        /// Called for user input meshes. FileReference gets a new file registration that points at
        /// the source's existing location, with no file copy, and is associated with the
        /// destination container. All other properties are copied as they are.
        /// </summary>
        private void UpdateInputMesh(InputMeshObject destInputMeshObj, InputMeshObject srcInputMeshObj)
        {
            ReadOnlyDictionary<string, object> srcDisplayProps = _context.Project.GetProperties(srcInputMeshObj.GetDataReference());
            foreach (KeyValuePair<string, object> pair in srcDisplayProps)
            {
                if(pair.Key == "FileReference")
                {
                    DataReference inputMeshRef = pair.Value as DataReference;
                    if(inputMeshRef != null)
                    {
                        string fileLocation;
                        DataReference fileType;
                        using (_context.ContainerReadLock(inputMeshRef.Container))
                        {
                            fileLocation = (string)_context.Project.GetProperty(inputMeshRef, "Location");
                            fileType = (DataReference)_context.Project.GetProperty(inputMeshRef, "FileType");
                        }
                        DataReference newfileObj = RegisterFileCommand.InvokeAndWait(_context, fileLocation, null, fileType);
                        AssociateFileWithContainerCommand.InvokeAndWait(_context, newfileObj, destInputMeshObj.GetDataReference().Container);
                        _context.Project.SetProperty(destInputMeshObj.GetDataReference(), pair.Key, newfileObj);
                    }
                    else
                    {
                        _context.Project.SetProperty(destInputMeshObj.GetDataReference(), pair.Key, null);
                    }
                }
                else
                {
                    _context.Project.SetProperty(destInputMeshObj.GetDataReference(), pair.Key, pair.Value);
                }
            }
        }

        /// <summary>
        /// Copies every property value unchanged, file references included, without duplicating any
        /// files.
        /// </summary>
        private void UpdateInternalModelObject(InternalModelObject destIntModelObj, InternalModelObject srcIntModelObj)
        {
            ReadOnlyDictionary<string, object> internalModelProps = _context.Project.GetProperties(srcIntModelObj.GetDataReference());
            foreach (KeyValuePair<string, object> pair in internalModelProps)
            {
                _context.Project.SetProperty(destIntModelObj.GetDataReference(), pair.Key, pair.Value);
            }
        }

        /// <summary>
        /// No parameter handler properties are replicated.
        /// </summary>
        private void UpdateParameterHandlerObject(ParameterHandlerObject destParamObj, ParameterHandlerObject srcParamObj)
        {
        }

        /// <summary>
        /// Copies every property value unchanged.
        /// </summary>
        private void UpdateParametersObject(DynamicDataObject destParamObj, DynamicDataObject srcParamObj)
        {
            ReadOnlyDictionary<string, object> srcDisplayProps = _context.Project.GetProperties(srcParamObj.GetDataReference());
            foreach (KeyValuePair<string, Object> pair in srcDisplayProps)
            {
                _context.Project.SetProperty(destParamObj.GetDataReference(), pair.Key, pair.Value);
            }
        }

        private void UpdateUserInputMesh(UserInputMeshObject destUserInputMeshObj, UserInputMeshObject srcUserInputMeshObj)
        {
            UpdateInputMesh(destUserInputMeshObj, srcUserInputMeshObj);
        }

        /// <summary>
        /// No upstream connection properties are replicated.
        /// </summary>
        private void UpdateUpstreamConnectionsObject(UpstreamConnectionsObject destUpConnObj, UpstreamConnectionsObject srcUpConnObj)
        {
        }
    }
}
