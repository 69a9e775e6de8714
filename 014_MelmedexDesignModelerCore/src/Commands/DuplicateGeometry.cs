namespace Melmedex.DesignModeler.Core.Commands
{
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.DesignModeler.Core.DataModel;
    using Melmedex.ParameterManager.Commands;
    using Melmedex.ProjectSchematic;
    using Melmedex.ProjectSchematic.Queries;
    using Melmedex.Utilities;
    using System.Collections.Generic;

    /// <summary>
    /// The DuplicateGeometry command copies the geometry file information, properties, upstream connection inputs,
    /// and parameters from an existing Geometry container to a new Geometry container.
    /// </summary>
    [Command("DuplicateGeometry", Namespace = "DesignModeler", Exposure = ExposureLevel.Protected)]
    [DataContainerMethodForJournaling("Melmedex.DesignModeler.Core.Addin:Geometry", "Duplicate")]
    public class DuplicateGeometry : ICommand
    {
        /// <summary>
        /// The source container for the geometry data. This is the output of commands such as ImportGeometry, or equivalent DesignModeler and SpaceClaim commands.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// The name of the new Geometry container.
        /// </summary>
        [Parameter]
        public string Name;

        /// <summary>
        /// Destroy data attached to Container. SpaceClaim internal state is changed to point at the new container.
        /// </summary>
        [Parameter(Default = false)]
        public bool CanDestroySourceData;

        /// All system properties for the new container. Not always needed, but WorkbenchApp currently requires this information.
        [Parameter]
        public SystemPropertyDictionary AllSystemProperties;

        /// <summary>
        /// The new (target) container, including the duplicated geometry file information, properties, upstream connection inputs and parameters.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataContainerReference> CreatedContainer;

        public void Execute(IFullContext context)
        {
            // The source data reference is resolved first so the busy check below can reject the
            // command before a new container is created.
            DataReference duplicateGeometryDataObjectRef = Addin.GetDataReferenceFromContainer(context, this.Container, "Geometry");
            Addin.throwExceptionIfGeometryAppBusy(context, duplicateGeometryDataObjectRef);

            Output<DataContainerReference> o_CreatedContainerRef = new Output<DataContainerReference>();
            // The new container is created before any data is read, so a failure later leaves an
            // empty duplicate behind.
            CreateGeometryInvoker.InvokeAndWait(context, this.Name, null, this.AllSystemProperties, o_CreatedContainerRef);
            if (o_CreatedContainerRef != null)
            {
                this.CreatedContainer.Set(o_CreatedContainerRef.Get());
            }

            // Bind to the source container object in a convenient way
            GeometryDataObject sourceGeometry = context.Project.Bind<GeometryDataObject>(duplicateGeometryDataObjectRef);

            // If the source model is running, save it so we duplicate the correct environment.
            string sourceFilePath = GetGeometryFileInvoker.InvokeAndWait(context, this.Container, null);
            // A running model may hold unsaved edits; saving returns the path that is actually
            // current, which replaces the queried one.
            bool sourceGeomIsRunning = DataModelHelper.GetProperty<bool>(context, duplicateGeometryDataObjectRef, "IsRunning");
            if (sourceGeomIsRunning)
            {
                sourceFilePath = Addin.saveModel(context, duplicateGeometryDataObjectRef, null, true);
            }

            // This value is read but not used below; ObjectState is copied later directly from the
            // source object.
            int sourceObjectState = DataModelHelper.GetProperty<int>(context, duplicateGeometryDataObjectRef, "ObjectState");

            ////------------------------------------------------------------------
            //// START MAIN SEQUENCE
            ////
            //// WARNING: To avoid subtle hard-to-find bugs, any MAIN SEQUENCE
            //// code operating with the Duplicate DM object must use
            //// duplicateGeometryDataObjectRef, NOT duplicateGeometry.
            //// See CR 2010060050 for an example.
            ////
            //// WARNING: To preserve the original geometry output and downstream connections,
            //// the Duplicate DM object must contain the plugin name, original geometry file,
            //// and parameters.
            ////------------------------------------------------------------------

            // get duplicate container
            DataContainerReference duplicateContainerRef = o_CreatedContainerRef.Get();
            // All copying below targets the Geometry object inside the new container, reached
            // through this reference.
            DataReference duplicateGeomDataObjectRef = Addin.GetDataReferenceFromContainer(context, duplicateContainerRef, "Geometry");

            // duplicate the source geometry file reference
            // if the file is in the user directory, move the file to the duplicate directory
            // if the file is in the system directory, leave the file in place
            // if the file does not exist (ie: in the case of a special file), no file modification action is taken
            string duplicateFilePath = this.DuplicateFileReference(
                context,
                duplicateGeometryDataObjectRef,
                duplicateGeomDataObjectRef,
                sourceFilePath);

            // duplicate the source plugin name
            // ensure the source object is not a DM/SC geometry. If it was so, then the factory of the duplicated object
            // was already going to set plugin name that is right.
            DuplicatePluginName(
                context,
                duplicateGeometryDataObjectRef,
                duplicateGeomDataObjectRef);

            // duplicate the Parasolid geometry file reference
            DuplicatePropertyData<DataReference>(
                context,
                duplicateGeometryDataObjectRef,
                duplicateGeomDataObjectRef,
                "GeomRepositoryFileReference");

            // duplicate the import solid bodies flag
            DuplicatePropertyData<bool>(
                context,
                duplicateGeometryDataObjectRef,
                duplicateGeomDataObjectRef,
                "GeometryImportSolidBodies");

            // duplicate the import surface bodies flag
            DuplicatePropertyData<bool>(
                context,
                duplicateGeometryDataObjectRef,
                duplicateGeomDataObjectRef,
                "GeometryImportSurfaceBodies");

            // duplicate the import line bodies flag
            DuplicatePropertyData<bool>(
                context,
                duplicateGeometryDataObjectRef,
                duplicateGeomDataObjectRef,
                "GeometryImportLineBodies");

            // duplicate the import parameters flag
            DuplicatePropertyData<eCADImportParameterType>(
                context,
                duplicateGeometryDataObjectRef,
                duplicateGeomDataObjectRef,
                "GeometryImportParameters");

            // Each filter string is copied alongside its flag so the import options of the
            // duplicate match the source.
            DuplicatePropertyData<string>(
               context,
               duplicateGeometryDataObjectRef,
               duplicateGeomDataObjectRef,
               "GeometryImportParametersFilter");

            // duplicate the CAD Attributes flag
            DuplicatePropertyData<bool>(
                context,
                duplicateGeometryDataObjectRef,
                duplicateGeomDataObjectRef,
                "GeometryImportCadAttributes");

            DuplicatePropertyData<string>(
               context,
               duplicateGeometryDataObjectRef,
               duplicateGeomDataObjectRef,
               "GeometryImportCadAttributesFilter");

            // duplicate the import ST Part/Assy properties
            DuplicatePropertyData<bool>(
                context,
                duplicateGeometryDataObjectRef,
                duplicateGeomDataObjectRef,
                "GeometryImportNamedSelections");

            DuplicatePropertyData<string>(
               context,
               duplicateGeometryDataObjectRef,
               duplicateGeomDataObjectRef,
               "GeometryImportNamedSelectionsFilter");

            DuplicatePropertyData<bool>(
                context,
                duplicateGeometryDataObjectRef,
                duplicateGeomDataObjectRef,
                "GeometryImportMaterialProperties");

            DuplicatePropertyData<enumAnalysisType>(
                context,
                duplicateGeometryDataObjectRef,
                duplicateGeomDataObjectRef,
                "GeometryImportAnalysisType");

            // duplicate the import ST cad assocativity option
            DuplicatePropertyData<bool>(
                context,
                duplicateGeometryDataObjectRef,
                duplicateGeomDataObjectRef,
                "GeometryImportCadAssociativity");

            // duplicate the import ST create cooordinate systems option
            DuplicatePropertyData<bool>(
                context,
                duplicateGeometryDataObjectRef,
                duplicateGeomDataObjectRef,
                "GeometryImportCoordinateSystems");

            DuplicatePropertyData<string>(
               context,
               duplicateGeometryDataObjectRef,
               duplicateGeomDataObjectRef,
               "GeometryImportCoordinateSystemsFilter");

            // duplicate the import ST create points option
            DuplicatePropertyData<bool>(
                context,
                duplicateGeometryDataObjectRef,
                duplicateGeomDataObjectRef,
                "GeometryImportWorkPoints");

            // duplicate the import ST save part files property
            DuplicatePropertyData<bool>(
                context,
                duplicateGeometryDataObjectRef,
                duplicateGeomDataObjectRef,
                "GeometryImportSavePartFile");

            // duplicate the import ST Part Managment behavior settings (batch-based by default)
            DuplicatePropertyData<bool>(
                context,
                duplicateGeometryDataObjectRef,
                duplicateGeomDataObjectRef,
                "GeometryImportImportUsingInstances");

            DuplicatePropertyData<bool>(
                context,
                duplicateGeometryDataObjectRef,
                duplicateGeomDataObjectRef,
                "GeometryImportSmartUpdate");

            DuplicatePropertyData<enumComparePartsOnUpdateMethod>(
                context,
                duplicateGeometryDataObjectRef,
                duplicateGeomDataObjectRef,
                "GeometryImportComparePartsOnUpdate");

            DuplicatePropertyData<enumComparePartsTolerance>(
                context,
                duplicateGeometryDataObjectRef,
                duplicateGeomDataObjectRef,
                "GeometryImportComparePartsTolerance");

            // duplicate the CAD process Enclosures option
            DuplicatePropertyData<bool>(
                context,
                duplicateGeometryDataObjectRef,
                duplicateGeomDataObjectRef,
                "GeometryImportProcessEnclosures");

            // duplicate the CAD Decompose Disjoint option
            DuplicatePropertyData<bool>(
                context,
                duplicateGeometryDataObjectRef,
                duplicateGeomDataObjectRef,
                "GeometryImportDecomposeDisjointFaces");

            // duplicate the CAD Mixed Resolution option
            DuplicatePropertyData<enumMixedImportPref>(
                context,
                duplicateGeometryDataObjectRef,
                duplicateGeomDataObjectRef,
                "GeometryImportMixedResolutionOption");
            DuplicatePropertyData<enumImportWeightclass>(
                context,
                duplicateGeometryDataObjectRef,
                duplicateGeomDataObjectRef,
                "GeometryImportWeightclass");
            DuplicatePropertyData<bool>(
                context,
                duplicateGeometryDataObjectRef,
                duplicateGeomDataObjectRef,
                "GeometryImportFlattenAssembly");
            DuplicatePropertyData<bool>(
                context, duplicateGeometryDataObjectRef,
                duplicateGeomDataObjectRef,
                "GeometryImportSpaceClaimExplodeUnsharedComponents");
            // The SpaceClaim flag is copied after all import settings so the duplicate reports the
            // same geometry kind.
            DuplicatePropertyData<bool>(
                context,
                duplicateGeometryDataObjectRef,
                duplicateGeomDataObjectRef,
                "IsSpaceClaimGeometry");

            // duplicate the upstream connections
            DuplicateUpstreamConnections(
                context,
                duplicateGeometryDataObjectRef,
                duplicateGeomDataObjectRef);

            // duplicate the imported feature collection
            DuplicatePropertyData<Dictionary<DataReference, string>>(
                context,
                duplicateGeometryDataObjectRef,
                duplicateGeomDataObjectRef,
                "ImportedFeatures");

            // get the source container cell state so the new Geometry cell can be set up the same
            State sourceCellState = GetSourceContainerCellState(context, duplicateGeometryDataObjectRef);

            // duplicate the parameters
            DuplicateParameters(
                context,
                this.Container,
                duplicateContainerRef);

            // duplicate the internal state of the DM object
            DuplicatePropertyData<int>(
                context,
                duplicateGeometryDataObjectRef,
                duplicateGeomDataObjectRef,
                "ObjectState");

            // duplicate the parameters out-of-date flag
            DuplicatePropertyData<bool>(
                context,
                duplicateGeometryDataObjectRef,
                duplicateGeomDataObjectRef,
                "AreParametersOutOfDate");

            // duplicate the 'ContainsSignificantData' property of the container
            if (context.Project.ContainsSignificantData(this.Container))
            {
                // Only sets the flag; a source without significant data leaves the duplicate with
                // its default.
                context.Project.SetContainsSignificantData(duplicateContainerRef);
            }

            // If the source container cell state is 'out-of-date', 'read-only' or 'suppressed', we don't want
            // the duplicated container to be refreshed nor outputs to be generated since it will cause
            // the duplicated cell to be set as 'changed'.
            DuplicateContainerCellState(context, sourceCellState, duplicateContainerRef);

            // when the source data may be destroyed, hand it over to the duplicate
            if (this.CanDestroySourceData)
            {
                // The plugin name is copied here unconditionally, even for DesignModeler and
                // SpaceClaim sources that DuplicatePluginName skipped, because the duplicate takes
                // over the running editor state.
                DuplicatePropertyData<string>(context, duplicateGeometryDataObjectRef, duplicateGeomDataObjectRef, "PlugInName");
                DataModelHelper.SetProperty<object>(context, duplicateGeometryDataObjectRef, "GeomFileReference", null);
                if (sourceGeometry.IsRunning)
                {
                    // Only a running source editor is told about the duplicate; this uses the file
                    // path returned by DuplicateFileReference, which is empty when the source had
                    // no file path.
                    sourceGeometry.GeometryEditor.Duplicate(context, duplicateGeometryDataObjectRef, duplicateGeomDataObjectRef, duplicateFilePath);
                }
            }
        }

        /// <summary>
        /// A helper method to duplicate the 'GeomFileReference' property of the source DataObject and add it to the duplicate
        /// DataObject owned by a new container.
        /// This property is either a 'FileReference' to a geometry file (Parasolid or native CAD format such as
        /// SolidWorks, ProEngineer, CATIA, IDEAS, Autocad, etc.) or <code>null</code>. If the property is not
        /// <code>null</code> then the source geometry file will be duplicated and added to the new geometry file reference.
        /// </summary>
        /// <param name="context">The IFullContext</param>
        /// <param name="sourceGeometryDataObjectRef">This is the DataModel representation of the source geometry</param>
        /// <param name="duplicateGeometryDataObjectRef">This is the DataModel representation of the duplicate new geometry</param>
        /// <param name="sourceFilePath">This is the source file path</param>
        /// <returns>the target file path</returns>
        private string DuplicateFileReference(IFullContext context, DataReference sourceGeometryDataObjectRef, DataReference duplicateGeometryDataObjectRef, string sourceFilePath)
        {
            DataReference sourceGeometryFileReference = DataModelHelper.GetProperty<DataReference>(context, sourceGeometryDataObjectRef, "GeomFileReference");
            string targetFilePath = string.Empty;
            if (!string.IsNullOrEmpty(sourceFilePath))
            {
                DataReference targetRepositoryFileReference = null;

                // start with the assumption the source and destination files are the same
                string targetFile = sourceFilePath;
                // Only files owned by this addin are relocated; any other file keeps its original
                // path, and the duplicate refers to the same file as the source.
                if (Addin.IsDMAddinFile(context, sourceFilePath))
                {
                    // ensure the source file is copied only if is explicitly allowed
                    // source file path is about to be changed
                    string systemDirectoryName = ListOperations.First(AllSystemProperties["UniqueSystemDirectoryName"]);
                    targetFilePath = Addin.ResolveTargetFilePathForDuplicateGeometry(
                        context,
                        duplicateGeometryDataObjectRef.Container,
                        systemDirectoryName,
                        sourceFilePath);

                    // copy or move the source file if the filepath is not the same
                    if (targetFilePath != sourceFilePath)
                    {
                        // Back up the file somewhere. For some reason simply overwriting the file in SC causes crashes,
                        // so we move, rather than copy, as a backup option.
                        if (System.IO.File.Exists(targetFilePath))
                        {
                            // An existing file at the target path is moved to backup rather than
                            // overwritten in place, so the copy or move below never replaces a
                            // file that may still be open.
                            context.Project.FileManager.MoveFileToBackup(targetFilePath);
                        }

                        if (System.IO.File.Exists(sourceFilePath))
                        {
                            if (this.CanDestroySourceData)
                            {
                                context.Project.FileManager.BackupFile(sourceFilePath);

                                // CR 2010110744: Move files to new directory on duplicate. This will help
                                // with symmetry cases by using separate underlying DM instances
                                System.IO.File.Move(sourceFilePath, targetFilePath);
                            }
                            else
                            {
                                // Copy overwrites the target, which is safe because any existing
                                // target was already moved to backup above.
                                System.IO.File.Copy(sourceFilePath, targetFilePath, true);
                            }
                        }
                    }

                    targetFile = targetFilePath;
                }

                // the source file has be re-registered if it was not special
                if (!Addin.IsFilePathSpecial(targetFile))
                {
                    // Special files are not registered, so targetRepositoryFileReference stays
                    // null for them and the duplicate gets no repository file.
                    DataReference sourceRepositoryFileReference = DataModelHelper.GetProperty<DataReference>(
                        context,
                        sourceGeometryDataObjectRef,
                        "GeomRepositoryFileReference");

                    // When the geometry file is itself the repository file, the new registration
                    // is built from that file's external source rather than from the target path,
                    // with an empty path argument.
                    if ((sourceGeometryFileReference != null) && (sourceRepositoryFileReference != null) && sourceGeometryFileReference.Equals(sourceRepositoryFileReference))
                    {
                        // the geometry file is the repository file: register the new file from its external source
                        DataReference externalSource = DataModelHelper.GetProperty<DataReference>(context, sourceRepositoryFileReference, "ExternalSource");

                        // Creating the new file for the new geometry
                        targetRepositoryFileReference = Addin.RegisterGeometryFile(
                            context,
                            duplicateGeometryDataObjectRef.Container,
                            string.Empty,
                            externalSource);
                    }
                    else
                    {
                        // Creating the new file for the new geometry
                        targetRepositoryFileReference = Addin.RegisterGeometryFile(
                            context,
                            duplicateGeometryDataObjectRef.Container,
                            targetFile);
                    }
                }

                // Finally, Update the needed DataObject's properties
                Addin.UpdateGeometryDataObjectProperties(context, duplicateGeometryDataObjectRef.Container, targetFile, targetRepositoryFileReference);
            }

            // Empty when the source path was empty or the file is not an addin file, even though
            // the duplicate still refers to the original path in the latter case.
            return targetFilePath;
        }

        /// <summary>
        /// Duplicates the geometry plugin name from the given source geometry onto the given duplicate geometry.
        /// </summary>
        /// <param name="context">The IFullContext</param>
        /// <param name="sourceGeometryDataObjectRef">The DataModel object containing the geometry.</param>
        /// <param name="duplicateGeometryDataObjectRef">The DataModel object to receive the duplicated data.</param>
        private void DuplicatePluginName(IFullContext context, DataReference sourceGeometryDataObjectRef, DataReference duplicateGeometryDataObjectRef)
        {
            string sourcePluginName = DataModelHelper.GetProperty<string>(context, sourceGeometryDataObjectRef, "PlugInName");
            // Throws if the source has no plugin name value at all; an empty name leaves the
            // duplicate's factory value unchanged.
            if (sourcePluginName.Length > 0)
            {
                bool isDM = sourcePluginName.StartsWith("DesignModeler");
                // SpaceClaim sources count as factory-named only in addin mode; otherwise their
                // name is carried over like any other plugin.
                bool isSCInAddinMode = sourcePluginName.StartsWith("SpaceClaim") && Addin.IsSCInAddinMode(context, sourceGeometryDataObjectRef.Container);
                if (!isDM && !isSCInAddinMode)
                {
                    // The duplicate does not receive a plugin name from its factory, so carry the source one over
                    DataModelHelper.SetProperty<string>(context, duplicateGeometryDataObjectRef, "PlugInName", sourcePluginName);
                }
            }
        }

        /// <summary>
        /// Do a generic (to a degree) copy of a DataObject property value from the
        /// given source geometry onto the given duplicate geometry.
        /// </summary>
        /// <typeparam name="T">The type of the property data value</typeparam>
        /// <param name="context">The IFullContext</param>
        /// <param name="sourceGeometryDataObjectRef">The DataModel object containing the geometry.</param>
        /// <param name="duplicateGeometryDataObjectRef">The DataModel object to receive the duplicated data.</param>
        /// <param name="propertyName">The name of the property to duplicate.</param>
        private static void DuplicatePropertyData<T>(IFullContext context, DataReference sourceGeometryDataObjectRef, DataReference duplicateGeometryDataObjectRef, string propertyName)
        {
            T propertyValue = DataModelHelper.GetProperty<T>(context, sourceGeometryDataObjectRef, propertyName);
            DataModelHelper.SetProperty<T>(context, duplicateGeometryDataObjectRef, propertyName, propertyValue);
        }

        /// <summary>
        /// Duplicate the upstream connection property. Registers the same connection type for the duplicate DataObject.
        /// </summary>
        /// <param name="context">The IFullContext</param>
        /// <param name="sourceGeometryDataObjectRef">The DataModel object containing the geometry.</param>
        /// <param name="duplicateGeometryDataObjectRef">The DataModel object to receive the duplicated data.</param>
        private void DuplicateUpstreamConnections(IFullContext context, DataReference sourceGeometryDataObjectRef, DataReference duplicateGeometryDataObjectRef)
        {
            Dictionary<DataReference, System.Guid> upstreamConnections = DataModelHelper.GetProperty<Dictionary<DataReference, System.Guid>>(context, sourceGeometryDataObjectRef, "UpstreamConnections");

            // A null or empty dictionary leaves the duplicate's upstream connections exactly as
            // its factory created them.
            if (upstreamConnections != null && upstreamConnections.Count != 0)
            {
                Dictionary<DataReference, System.Guid> duplicateUpstreamConnections = new Dictionary<DataReference, System.Guid>();

                foreach (KeyValuePair<DataReference, System.Guid> entry in upstreamConnections)
                {
                    DataReference targetContainerRef = entry.Key;
                    string dataType = string.Empty;

                    // Maps the upstream container type to the data type requested from it; for
                    // example, a FEMSetup upstream supplies "ParasolidGeometry".
                    switch (targetContainerRef.Type)
                    {
                        case "FEMSetup":
                            dataType = "ParasolidGeometry";
                            break;

                        case "TurboGeometry":
                            dataType = "BGCaseFile";
                            break;

                        case "PrirezaCADObject":
                            dataType = "PrirezaCADObject";
                            break;

                        case "Geometry":
                            dataType = "Geometry";
                            break;

                        case "SimulationModelGeneratedPMDB":
                            dataType = "SimulationModelGeneratedPMDB";
                            break;

                        case "MechanicalResults":
                            dataType = "SimulationResultsStlZip";
                            break;

                        // Unknown container types still acquire a connection, with an empty data
                        // type string.
                        default:
                            break;
                    }

                    ArgumentDictionary arrgs = new ArgumentDictionary();
                    arrgs.Add("Entity", targetContainerRef);
                    arrgs.Add("DataType", dataType);
                    Output<System.Guid> connectionKeyOutput = new Output<System.Guid>();
                    arrgs.Add("ConnectionKey", connectionKeyOutput);

                    // Each upstream source issues a fresh connection key for the duplicate, so the
                    // source's own keys are never shared.
                    context.InvokeMethodAndWait(targetContainerRef, "AcquireDataConnection", arrgs);

                    // Add throws on a duplicate key, but keys come from the source dictionary, so
                    // each appears once.
                    duplicateUpstreamConnections.Add(targetContainerRef, connectionKeyOutput.Get());
                }

                // Set the consolidated upstream connections dictionary on the new DataObject
                DataModelHelper.SetProperty(context, duplicateGeometryDataObjectRef, "UpstreamConnections", duplicateUpstreamConnections);
            }
        }

        /// <summary>
        /// Duplicate the set of parameters
        /// </summary>
        /// <param name="context">The IFullContext</param>
        /// <param name="sourceContainerRef">The source Container</param>
        /// <param name="duplicateContainerRef">The target Container</param>
        private void DuplicateParameters(IFullContext context, DataContainerReference sourceContainerRef, DataContainerReference duplicateContainerRef)
        {
            // Copy the container parameters from source to duplicate
            // Get the container that owns the Parameters
            DataObjectContainer sourceParaContainer = context.Project.GetContainerObject(sourceContainerRef, "DesignModelerMagicKey") as DataObjectContainer;
            // Both casts yield null if the container object is not a DataObjectContainer, and the
            // replicator then receives null.
            DataObjectContainer targetParaContainer = context.Project.GetContainerObject(duplicateContainerRef, "DesignModelerMagicKey") as DataObjectContainer;

            // Create replicator to do the actual replication operation
            StandardDataObjectReplicator replicator = new StandardDataObjectReplicator(sourceParaContainer, targetParaContainer, context.Project);
            List<string> paraTypes = new List<string>();

            // Collects only ParameterAdapter object types, so the replicator copies parameter
            // adapters and nothing else from the container.
            using (context.ContainerReadLock(this.Container))
            {
                foreach (DataObject dataObject in sourceParaContainer.GetAllDataObjects())
                {
                    if (dataObject.TypeString.StartsWith("ParameterAdapter"))
                    {
                        paraTypes.Add(dataObject.TypeString);
                    }
                }
            }

            // Source is read-locked and the target write-locked during replication so neither
            // changes while objects are copied.
            using (context.ContainerReadLock(sourceContainerRef))
            {
                using (context.ContainerWriteLock(duplicateContainerRef))
                {
                    replicator.Replicate(paraTypes);
                }
            }

            // Handle all of the parameters within the container
            DuplicateParametersForContainerCommand.InvokeAndWait(context, this.Container, duplicateContainerRef);
        }

        /// <summary>
        /// Returns the inputs cell state if available or just the container state
        /// </summary>
        /// <param name="context">The IFullContext</param>
        /// <param name="sourceGeometryDataObjectRef">The DataModel object containing the geometry.</param>
        /// <returns>Returns the source container component state.</returns>
        private State GetSourceContainerCellState(IFullContext context, DataReference sourceGeometryDataObjectRef)
        {
            // OutOfDate is the starting value, but every path through the try or catch replaces
            // it.
            State sourceCellState = State.OutOfDate;
            try
            {
                // Any failure in the component queries, including a container with no components,
                // falls back to the stored object state below.
                var components = GetComponentsForContainerQuery.InvokeAndWait(context, this.Container, false);

                // there should only be one component for a container
                var componentState = GetComponentStateQuery.InvokeAndWait(context, ListOperations.First(components));

                sourceCellState = componentState.State;
            }
            catch (System.Exception)
            {
                // Fall back to the state stored on the geometry object.
                int geometryObjectState = DataModelHelper.GetProperty<int>(context, sourceGeometryDataObjectRef, "ObjectState");

                // The integer ObjectState is converted to a State so both paths return the same
                // kind of value.
                sourceCellState = Addin.ConvertIntObjectState2EnumState(geometryObjectState);
            }

            return sourceCellState;
        }

        /// <summary>
        /// Retains the component cell state since duplicating the container refreshes the cell
        /// We dont want a changed cell if the source cell is in the out-of-date state.
        /// </summary>
        /// <param name="context">The IFullContext</param>
        /// <param name="sourceCellState">This is the source cell state</param>
        /// <param name="duplicateContainerRef">The target Container</param>
        private void DuplicateContainerCellState(IFullContext context, State sourceCellState, DataContainerReference duplicateContainerRef)
        {
            DataObjectContainer targetContainer = context.Project.GetContainerObject(duplicateContainerRef, "DesignModelerMagicKey") as DataObjectContainer;
            using (context.ContainerReadLock(duplicateContainerRef))
            {
                // Handle transitions away from "Out of date" (which was set as state of the target on duplication).
                if ((sourceCellState != State.OutOfDate) && (sourceCellState != State.Suppressed))
                {
                    targetContainer.SignalRefreshed();
                }

                // Handle transitions away from "Not up-to-date" (which was set as state of the target on duplication).
                // for outputs, this state is "no input" while the container state is: "update required"
                if (sourceCellState == State.Waiting)
                {
                    // sourceCellState is 'waiting' but not necessarily the absence of inputs.  In WB, it represents inputs being OOD.
                    targetContainer.SignalOutputsGenerated();
                }
            }
        }
    }
}
