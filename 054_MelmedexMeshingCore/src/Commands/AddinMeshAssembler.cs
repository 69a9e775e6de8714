/*
 * Assembles meshes produced by upstream meshing containers into one model for the current
 * container, using the remote meshing application API, by overriding the steps of AssemblyBase.
 * OpenConnection resolves the simulation connection and starts the meshing editor when no API is
 * present yet. TransferModelFiles copies legacy (VersionNumber ≤ 1) mesh, geometry and XML files
 * into the system's working directory and registers them. GenerateAssemblyFileOptions builds one
 * file option per upstream mesh, with the modified inputs first and the remaining upstream meshes
 * after them. ShouldAssemble gates the run. Assemble backs up earlier outputs, calls the API
 * through the connection that OpenConnection stored, and registers whatever files were produced.
 */
#region using directives
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Units;
using Melmedex.Common.Interop;

using Melmedex.ProjectSchematic;
using Melmedex.Utilities;

using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Utilities;

using Melmedex.Meshing.Core.Commands;
using Melmedex.Meshing.Core.DataModel;

using Melviren.ModelConverter.RemoteLib;
using Melviren.ModelConverter.RemoteLib.AddinWorkflow;
using Melviren.ModelConverter.RemoteLib.ModelConverter.Model_Assembly;
using Melviren.ModelConverter.RemoteLib.Exceptions;
#endregion

namespace Melmedex.Meshing.Core.Commands
{
    /// <summary>
    /// Keeps the input references and the container given at construction; ConnectionObject and
    /// ConnectionRef stay null until OpenConnection runs, and Assemble depends on them.
    /// </summary>
    public class AddinMeshAssembler : AssemblyBase
    {
        /// <summary>
        /// Generated-mesh references treated as the modified inputs. The same list feeds file
        /// copying and option generation, and its containers are excluded when the unmodified
        /// upstream meshes are collected.
        /// </summary>
        protected readonly List<DataReference> inputFileReferenceList;
        protected readonly DataContainerReference currentContainer;
        /// <summary>
        /// Set only by OpenConnection; Assemble calls Assemble on its MeshingApplicationApi.
        /// </summary>
        public SimulationConnection ConnectionObject { get; private set; }
        public DataReference ConnectionRef {get; private set;}

        /// <summary>
        /// The list reference is stored as given, not copied, so later changes the caller makes to
        /// it are seen by every later step.
        /// </summary>
        public AddinMeshAssembler(DataContainerReference currentContainer, List<DataReference> inputFileReferenceList, IAssemblyOptionsProvider assemblyOptionsProvider)
            : base(assemblyOptionsProvider, null)
        {
            this.inputFileReferenceList = inputFileReferenceList;
            this.currentContainer = currentContainer;
        }

        protected override void OpenConnection(IFullContext context)
        {
            // Finds the container's "SimulationConnection" entity first, then resolves the live
            // connection object from that reference.
            DataSourceHelper dsHelper = new DataSourceHelper(context);
            ConnectionRef = dsHelper.GetEntity(this.currentContainer, "SimulationConnection");
            ConnectionObject = Addin.GetSimulationConnectionObject(context, ConnectionRef);

            // Assemble later dereferences MeshingApplicationApi, so a null API here leads to
            // starting the meshing editor for this container.
            if (ConnectionObject.MeshingApplicationApi == null)
                Melmedex.Meshing.Core.Commands.StartMeshingEditor.InvokeAndWait(context, currentContainer, true, true);
        }

        /// <summary>
        /// Returns the "MeshingGeneratedMeshOutputProvider" references of upstream containers whose
        /// container is not owned by any of the given modified meshes. Example: upstream containers
        /// A, B and C with one modified mesh from A yields the references of that type from B and
        /// C. An empty modified set yields the references from every upstream container of that
        /// kind.
        /// </summary>
        private List<DataReference> GetUnmodifiedUpstreamGeneratedMeshes(IFullContext context, IEnumerable<DataReference> modifiedUpstreamGeneratedMeshes)
        {
            var unModifiedContainerReferences = new List<DataContainerReference>();

            SourceContainerDictionary containersUpstream = ProjectHierarchyHelpers.GetSourcesForContainer(context, currentContainer);
            var modifiedContainers = new List<DataContainerReference>();
            foreach (DataReference generatedMesh in modifiedUpstreamGeneratedMeshes)
            {
                modifiedContainers.Add(generatedMesh.Container);
            }

            //add in unmodified containers
            var generatedMeshType = "MeshingGeneratedMeshOutputProvider";
            // Only the source entry whose key equals the generated-mesh type contributes; upstream
            // sources of any other kind are ignored.
            foreach (KeyValuePair<string, List<DataContainerReference>> sourceDictionaryKVP in containersUpstream)
            {
                if (sourceDictionaryKVP.Key.Equals(generatedMeshType))
                {
                    foreach (var dataContainer in sourceDictionaryKVP.Value)
                    {
                        if (!modifiedContainers.Contains(dataContainer))
                        {
                            unModifiedContainerReferences.Add(dataContainer);
                        }
                    }
                }
            }

            //get refs for containers
            var unModifiedReferences = new List<DataReference>();
            foreach (var container in unModifiedContainerReferences)
            {
                // A container may hold zero or several references of this type, and all of them
                // are added.
                unModifiedReferences.AddRange(ProjectSchematicHelper.GetDataReferencesByType(context, container, generatedMeshType));
            }

            return unModifiedReferences;
        }

        /// <summary>
        /// Binds the mesh import options from matchingOption and returns the rigid-transform values
        /// and their units under paired keys such as "OriginX" and "OriginXUnit". The copy count,
        /// the transform-original flag and the renumbering flag are returned through the out
        /// parameters. Each key is added exactly once per call, so Dictionary.Add never meets a
        /// duplicate.
        /// </summary>
        private Dictionary<string, object> BuildAssemblyTransformPropertiesDictionary(IFullContext context, DataReference matchingOption, out int numberOfCopies, out bool transformOriginal, out bool renumberMeshElementsAutomatically)
        {
            var modelObjectImportPropertiesDictionary = new Dictionary<string, object>();

            var matchingOptionData = matchingOption.TryBind<MeshingImportOptions>(context);

            // The options' Source container leads to the model object, and that model object's
            // AttachType decides whether the geometry is two-dimensional.
            DataReference modelObject = ProjectHierarchyHelpers.GetModelObjectDataReference(context, matchingOptionData.Source.Container);
            bool isTwoDimensional = modelObject.GetProperty<GeometryAttachType>(context, "AttachType") == GeometryAttachType.TwoDimensional;
            
            // All reads of the bound option data happen under a read lock on the options'
            // container.
            using (context.ContainerReadLock(matchingOption.Container))
            {
                numberOfCopies = matchingOptionData.NumberOfCopies;
                transformOriginal = matchingOptionData.RigidTransform.TransformOriginal;
                renumberMeshElementsAutomatically = matchingOptionData.RenumberMeshElementsAutomatically;

                Quantity originX = matchingOptionData.RigidTransform.OriginX;
                modelObjectImportPropertiesDictionary.Add("OriginX", originX.Value);
                modelObjectImportPropertiesDictionary.Add("OriginXUnit", originX.Unit);

                Quantity originY = matchingOptionData.RigidTransform.OriginY;
                modelObjectImportPropertiesDictionary.Add("OriginY", originY.Value);
                modelObjectImportPropertiesDictionary.Add("OriginYUnit", originY.Unit);

                // For two-dimensional geometry the Z origin and the two out-of-plane rotations are
                // forced to zero, leaving only the X and Y origin and ThetaXY. Example: a 2D part
                // with OriginZ = 5 mm yields "OriginZ" 0 and "OriginZUnit" "m".
                Quantity originZ = isTwoDimensional ? new Quantity(0d, "m") : matchingOptionData.RigidTransform.OriginZ;
                modelObjectImportPropertiesDictionary.Add("OriginZ", originZ.Value);
                modelObjectImportPropertiesDictionary.Add("OriginZUnit", originZ.Unit);

                Quantity thetaXY = matchingOptionData.RigidTransform.ThetaXY;
                modelObjectImportPropertiesDictionary.Add("ThetaXY", thetaXY.Value);
                modelObjectImportPropertiesDictionary.Add("ThetaXYUnit", thetaXY.Unit);

                Quantity thetaYZ = isTwoDimensional ? new Quantity(0d, "radian") : matchingOptionData.RigidTransform.ThetaYZ;
                modelObjectImportPropertiesDictionary.Add("ThetaYZ", thetaYZ.Value);
                modelObjectImportPropertiesDictionary.Add("ThetaYZUnit", thetaYZ.Unit);

                Quantity thetaZX = isTwoDimensional ? new Quantity(0d, "radian") : matchingOptionData.RigidTransform.ThetaZX;
                modelObjectImportPropertiesDictionary.Add("ThetaZX", thetaZX.Value);
                modelObjectImportPropertiesDictionary.Add("ThetaZXUnit", thetaZX.Unit);
            }

            return modelObjectImportPropertiesDictionary;
        }

        /// <summary>
        /// Copies MSH/GEO/XML files from upstream to the working directory.
        /// </summary>
        private bool CopyGeneratedMeshFiles(IFullContext context, string workingDir,
            List<string> doNotOverridePaths,
            List<DataReference> upstreamGeneratedMeshes)
        {
            // A null list throws. An empty list returns false without touching any files.
            if (upstreamGeneratedMeshes == null)
                throw new ArgumentNullException("upstreamGeneratedMeshes");
            
            foreach (DataReference upstreamMesh in upstreamGeneratedMeshes)
            {
                // Only meshes with VersionNumber ≤ 1 are copied. Newer meshes are skipped here,
                // yet they still count toward the return value.
                int val = upstreamMesh.GetProperty<int>(context, "VersionNumber");
                if (val <= 1)
                {
                    // Every target name is built from the working directory joined with the
                    // upstream container's name.
                    string absTargetFilePath = Path.Combine(workingDir,
                        upstreamMesh.Container.Name);
                    
                    DataReference inputACMO = upstreamMesh.GetProperty<DataReference>(context, "ACMOFile");
                    string sourceACMOFilePath = inputACMO.GetProperty<string>(context, "Location");

                    DataReference inputPMDB = upstreamMesh.GetProperty<DataReference>(context, "PMDBFile");
                    string sourcePMDBFilePath = inputPMDB.GetProperty<string>(context, "Location");

                    // The XML companion path is the PMDB path with ".xml" appended, so it sits
                    // beside the PMDB file.
                    string sourceXMLFilePath = sourcePMDBFilePath + ".xml";                    

                    // All three target names come from the same base path and their own source,
                    // with the paths that must not be overwritten passed in (an empty list when
                    // called from TransferModelFiles).
                    string targetMESHFilePath = ModelSourceHelper.BuildUniqueFileNameToCopy(absTargetFilePath,
                        sourceACMOFilePath, doNotOverridePaths);
                    string targetGEOFilePath = ModelSourceHelper.BuildUniqueFileNameToCopy(absTargetFilePath,
                        sourcePMDBFilePath, doNotOverridePaths);
                    string targetXMLFilePath = ModelSourceHelper.BuildUniqueFileNameToCopy(
                        absTargetFilePath, sourceXMLFilePath, doNotOverridePaths);

                    //Move existing MESH/GEO/XML from the working directory if they exist
                    ModelSourceHelper.PrepareForFileTransfer(context, absTargetFilePath,
                                                             new List<string>() { ".acmo", ".pmdb", ".xml" });

                    // One variable holds the file type for both registrations: first the mesh
                    // type, then the geometry type.
                    DataReference fileType = null;

                    //Copy files from upstream to working directory
                    //MESH FILE
                    File.Copy(sourceACMOFilePath, targetMESHFilePath, true);

                    //Register MESH file with the container
                    fileType = Melmedex.Core.FileManagement.Queries.GetFileTypeQuery.InvokeAndWait(context, "StandardMeshFileType");
                    // The copied mesh is registered with the mesh file type and associated with
                    // the current container, not with the upstream container.
                    var fqMesh = Melmedex.Core.FileManagement.Commands.RegisterFileCommand.InvokeAndWait(context, targetMESHFilePath, null, fileType);
                    Melmedex.Core.FileManagement.Commands.AssociateFileWithContainerCommand.InvokeAndWait(context, fqMesh, currentContainer);
                    //GEO FILE
                    File.Copy(sourcePMDBFilePath, targetGEOFilePath, true);
                    // The geometry copy is registered and associated in the same way as the mesh,
                    // but with the geometry file type.
                    fileType = Melmedex.Core.FileManagement.Queries.GetFileTypeQuery.InvokeAndWait(context, "GeometryFileType");
                    var fqGeom = Melmedex.Core.FileManagement.Commands.RegisterFileCommand.InvokeAndWait(context, targetGEOFilePath, null, fileType);
                    Melmedex.Core.FileManagement.Commands.AssociateFileWithContainerCommand.InvokeAndWait(context, fqGeom, currentContainer);

                    //Copy existing XML file to working directory
                    if (File.Exists(sourceXMLFilePath))
                        File.Copy(sourceXMLFilePath, targetXMLFilePath, true);
                }
            }

            // Returns true whenever the list is non-empty. Example: a list holding one mesh of
            // version 2 returns true although nothing was copied.
            return upstreamGeneratedMeshes.Count > 0;
        }

        /// <summary>
        /// Builds one option per input mesh, in input order. Meshes with a version above 1 get a
        /// MechdbFileOption from their "Mechdb" file; the others get a PmdbAcmoFileOption from
        /// their ACMO and PMDB files. Both kinds carry the transform dictionary, copy count,
        /// transform-original flag, renumbering mode and transfer directory.
        /// </summary>
        private List<BaseModelAssemblyFile> GenerateFileOptions(IFullContext context, IEnumerable<DataReference> upstreamGeneratedMeshes)
        {
            List<BaseModelAssemblyFile> fileOptionList = new List<BaseModelAssemblyFile>();
            
            foreach (DataReference upstreamGenMesh in upstreamGeneratedMeshes)
            {
                int val = upstreamGenMesh.GetProperty<int>(context, "VersionNumber");
                // Finds the import options in the current container whose source is this upstream
                // mesh; its transform settings apply to this mesh.
                DataReference upstreamSource = ProjectHierarchyHelpers.GetMeshImportOptionsBySource(context, currentContainer, upstreamGenMesh);

                bool transformOriginal;
                int transformNumberOfCopies;
                bool transformRenumberMeshElementsAutomatically;

                Dictionary<string, object> bodyMobilityPropertiesDictionary = BuildAssemblyTransformPropertiesDictionary(
                        context, upstreamSource, out transformNumberOfCopies, out transformOriginal, out transformRenumberMeshElementsAutomatically);

                // Automatic renumbering maps to RenumberMeshFromQuery; otherwise node and element
                // ids are increased.
                AddinMeshRenumberingType renumberType = transformRenumberMeshElementsAutomatically ? AddinMeshRenumberingType.RenumberMeshFromQuery : AddinMeshRenumberingType.IncreaseNodeAndElementIds;

                if (val > 1)
                {
                    DataReference mechDbRef = upstreamGenMesh.GetProperty<DataReference>(context, "Mechdb");
                    string mechDbPath = mechDbRef.GetProperty<string>(context, "Location");
                    string geomHash = Addin.GetGeometryHash(context, upstreamGenMesh.Container);
                    // The upstream container name is passed both as the first and the fourth
                    // argument.
                    MechdbFileOption mechDbOption = new MechdbFileOption(upstreamGenMesh.Container.Name, geomHash, mechDbPath, upstreamGenMesh.Container.Name,
                                                                         bodyMobilityPropertiesDictionary, transformNumberOfCopies, transformOriginal, renumberType, -1);
                    // The system ID comes from the current container, while the transfer directory
                    // is keyed by the upstream mesh's container.
                    string systemID = ProjectHierarchyHelpers.GetSystemIDForContainer(context, this.currentContainer);
                    mechDbOption.TransferDirectory = ModelSourceHelper.GetTransferFilesDirectory(context, systemID, upstreamGenMesh.Container);

                    fileOptionList.Add(mechDbOption);
                }
                else
                {
                    //legacy
                    DataReference inputACMO = upstreamGenMesh.GetProperty<DataReference>(context, "ACMOFile");
                    string inputACMOFilePath = inputACMO.GetProperty<string>(context, "Location");

                    DataReference inputPMDB = upstreamGenMesh.GetProperty<DataReference>(context, "PMDBFile");
                    string inputPMDBFilePath = inputPMDB.GetProperty<string>(context, "Location");
                    // The PMDB file's "FileIdentifier" supplies the geometry name for the legacy
                    // option.
                    string inputGEOName = inputPMDB.GetProperty<string>(context, "FileIdentifier");

                    string geomHash = Addin.GetGeometryHash(context, upstreamGenMesh.Container);
                    // Legacy options are marked as ACMO input and take the ACMO file's container
                    // from its data identifier.
                    PmdbAcmoFileOption pmdbAcmoOption = new PmdbAcmoFileOption(
                        upstreamGenMesh.Container.Name,
                        geomHash,
                        inputPMDBFilePath,
                        inputACMOFilePath,
                        inputGEOName,
                        inputACMO.DataIdentifier.Container,
                        bodyMobilityPropertiesDictionary,
                        transformNumberOfCopies,
                        transformOriginal,
                        renumberType,
                        ModelAssemblyInputSourceType.ACMO,
                        0,
                        0);

                    string systemID = ProjectHierarchyHelpers.GetSystemIDForContainer(context, this.currentContainer);

                    pmdbAcmoOption.TransferDirectory = ModelSourceHelper.GetTransferFilesDirectory(context, systemID, upstreamGenMesh.Container);

                    fileOptionList.Add(pmdbAcmoOption);
                }

            }

            return fileOptionList;
        }

        /// <summary>
        /// Copies relevant input files
        /// </summary>
        /// <param name="context">Full context from execute function</param>
        /// <returns>True if the system has upstream generated meshes. False otherwise.</returns>
        protected override bool TransferModelFiles(IFullContext context)
        {
            // Stays empty, so none of the target paths is protected when unique names are built.
            var doNotOverridePaths = new List<string>(); //no model file

            //Get idir path (note: this is a property on the system, not the container)
            string systemID = ProjectHierarchyHelpers.GetSystemIDForContainer(context, this.currentContainer);
            // The working directory is the system's active "MECH" add-in directory, looked up by
            // the system ID rather than by the container.
            string absWDirPath = context.Project.FileManager.GetActiveAddinDirectoryPath(systemID, "MECH");

            // Only the modified inputs are copied here; the unmodified upstream meshes are added
            // only as options in GenerateAssemblyFileOptions.
            bool copySuccess = CopyGeneratedMeshFiles(context, absWDirPath, doNotOverridePaths, inputFileReferenceList);

            return copySuccess;
        }

        protected override ModelAssemblyFileOptions GenerateAssemblyFileOptions(IFullContext context)
        {
            ModelAssemblyFileOptions options = new ModelAssemblyFileOptions();

            //Generate transfer options and properties for bodies that need to be transformed
			//1) generate all options for generated meshes that need to be transfered
            List<BaseModelAssemblyFile> modifiedOptions = GenerateFileOptions(context, inputFileReferenceList);

            //2) generate all other upstream parts that are not in the workflow
            List<DataReference> unmodifiedUpstreamdGeneratedMeshes = GetUnmodifiedUpstreamGeneratedMeshes(context, inputFileReferenceList);

            // Options for the unmodified upstream meshes are built the same way and appended after
            // the modified ones, so the input meshes always come first.
            List<BaseModelAssemblyFile> unmodifiedOptions = GenerateFileOptions(context, unmodifiedUpstreamdGeneratedMeshes);

            modifiedOptions.AddRange(unmodifiedOptions);

            options.AssemblyFileOptions = modifiedOptions;
            return options;
        }

        /// <summary>
        /// Both out flags start false and become true together only when assembly goes ahead. Any
        /// of three triggers can start it: modified sources, a model-assembly property change on
        /// the cell, or a last run that was a preview. Example: unchanged sources after a preview
        /// still assemble, provided file options exist.
        /// </summary>
        protected override bool ShouldAssemble(IFullContext context, bool sourcesModified, ModelAssemblyFileOptions modelAssemblyFileOptions, out bool bAssembleGeometry, out bool bAssembleMesh)
        {
            bAssembleGeometry = false;
            bAssembleMesh = false;

            var cellRef = ProjectHierarchyHelpers.GetCellReference(context, currentContainer);
            // A missing cell reference counts as "not modified".
            bool isOneOfModelAssemblyPropertiesModified = cellRef != null && cellRef.GetProperty<bool>(context, "IsModifiedDueToModelAssemblyPropertyChange");

            // if Assemble Preview was the last run, we should check if the MA Properties got modified.
            bool isModelAssemblyModified = false;
            // Only the first "GeneralMeshAssemblyProperties" reference is read; when there is
            // none, this trigger stays false.
            var maProperty = ProjectSchematicHelper.GetDataReferencesByType(context, currentContainer, "GeneralMeshAssemblyProperties").TryFirst();
            if (maProperty != null)
            {
                bool lastAssemblyWasPreview = maProperty.GetProperty<bool>(context, "LastAssemblyWasPreview");
                isModelAssemblyModified = lastAssemblyWasPreview;
            }
            if (!sourcesModified && !isOneOfModelAssemblyPropertiesModified && !isModelAssemblyModified)
                return false;

            // Even with a trigger set, missing options or a missing option list stop assembly and
            // leave both flags false.
            if (modelAssemblyFileOptions == null || modelAssemblyFileOptions.AssemblyFileOptions == null)
                return false;

            bAssembleGeometry = true;
            bAssembleMesh = true;

            return true;
        }

        protected override MeshFileOptions GenerateMeshToGeometryFileOptions(IFullContext context)
        {
            // Returns empty options, so no mesh-to-geometry files are described.
            return new MeshFileOptions();
        }

        protected override ModelAssemblyFileOptions Convert(IFullContext context, MeshFileOptions meshToGeometryFileOptions, IMeshToGeometryOptionsProvider assemblyOptionProviderProvider)
        {
            // Ignores its inputs and returns empty assembly options.
            return new ModelAssemblyFileOptions();
        }

        protected override AssemblyOutput Assemble(IFullContext context, ModelAssemblyFileOptions modelAssemblyFileOptions, IAssemblyOptionsProvider assemblyOptionProvider)
        {
            // Copies the provider's settings into the AssemblyOptions object that the remote API
            // receives.
            var assemblyOptions = new AssemblyOptions
            {
                TargetUnitSystem = assemblyOptionProvider.TargetUnitSystem,
                Preview = assemblyOptionProvider.Preview,
                GroupObjectsBySource = assemblyOptionProvider.GroupObjectsBySource,
                OutputPmdbFilePath = assemblyOptionProvider.OutputPmdbFilePath,
                OutputMeshFilePath = assemblyOptionProvider.OutputMeshFilePath,
                AssembleGeometry = assemblyOptionProvider.AssembleGeometry,
                AssembleMesh = assemblyOptionProvider.AssembleMesh
            };

            ModelAssemblyOutput modelAssemblyOutput = null;
            // The XML output path is the PMDB output path with ".xml" appended, matching the
            // naming used when copying inputs.
            var xmlPath = assemblyOptions.OutputPmdbFilePath + ".xml";

            // The three outputs are backed up before the API runs, which may overwrite them.
            var backupMover = new BackupMoveHelper(context, currentContainer);

            //make copies containing all of assembly: mesh, geometry, and XML
            backupMover.BackupFiles(new List<string>() { assemblyOptions.OutputPmdbFilePath, assemblyOptions.OutputMeshFilePath , xmlPath});

            try
            {
                // Both arguments are passed by ref, so whatever objects the call leaves in them
                // are the ones returned in the result.
                modelAssemblyOutput = this.ConnectionObject.MeshingApplicationApi.Assemble(ref modelAssemblyFileOptions,
                                                                                            ref assemblyOptions);
            }
            catch (Exception e)
            {
                // Any failure from the API is rethrown as a ModelTransferFailedException that
                // keeps the original message and inner exception.
                throw new ModelTransferFailedException(e.Message, e);
            }

            // The PMDB output must exist after every run; the mesh output is checked only when
            // this is not a preview.
            if (!File.Exists(assemblyOptions.OutputPmdbFilePath))
            {
                throw new UserReadableFailureException(Melmedex.Core.Locale.Message.Format(
                    "Cannot refresh {0}.  Converter does not produce : {1}",
                    Addins.Infrastructure.Utilities.FormatUtilities.FormatComponentDisplayName(currentContainer), assemblyOptions.OutputPmdbFilePath))
                   .SetIncludeCallStack(false).OverrideVisibility(Melmedex.Core.Messaging.MessageType.AESMUserReadableInformation);
            }

            if (File.Exists(assemblyOptions.OutputMeshFilePath) == false && (assemblyOptions.Preview == false) )
            {
                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format(
                    "Cannot refresh {0}.  File does not exist: {1}",
                    Addins.Infrastructure.Utilities.FormatUtilities.FormatComponentDisplayName(currentContainer), assemblyOptions.OutputMeshFilePath));
            }

            // register files

            // pmdb
            var outputPmdbFile = Melmedex.Core.FileManagement.Queries.GetRegisteredFileQuery.InvokeAndWait(context, 
                assemblyOptions.OutputPmdbFilePath);
            // Each output is registered and associated with the current container only when no
            // registration exists yet; files already registered are left as they are.
            if (outputPmdbFile == null)
            {
                outputPmdbFile = Melmedex.Core.FileManagement.Commands.RegisterFileCommand.InvokeAndWait(context,
                                                                                               assemblyOptions.OutputPmdbFilePath, null,
                                                                                               null);
                Melmedex.Core.FileManagement.Commands.AssociateFileWithContainerCommand.InvokeAndWait(context,
                                                                                             outputPmdbFile,
                                                                                             currentContainer);
            }

            // mesh
            Melmedex.Core.DataModel.DataReference outputMeshFile = null;

            // In preview mode the mesh file is neither checked nor registered, and outputMeshFile
            // stays null.
            if (!assemblyOptions.Preview)
            {
                outputMeshFile = Melmedex.Core.FileManagement.Queries.GetRegisteredFileQuery.InvokeAndWait(context,
                    assemblyOptions.OutputMeshFilePath);
                if (outputMeshFile == null)
                {
                    outputMeshFile = Melmedex.Core.FileManagement.Commands.RegisterFileCommand.InvokeAndWait(context,
                                                                                               assemblyOptions.OutputMeshFilePath, null,
                                                                                               null);
                    Melmedex.Core.FileManagement.Commands.AssociateFileWithContainerCommand.InvokeAndWait(context,
                                                                                             outputMeshFile,
                                                                                             currentContainer);
                }
            }

            //xml
            if (File.Exists(xmlPath))
            {
                // The XML output is optional and is registered only when the file exists.
                var outputXMLFile = Melmedex.Core.FileManagement.Queries.GetRegisteredFileQuery.InvokeAndWait(context, xmlPath);
                if (outputXMLFile == null)
                {
                    outputXMLFile = Melmedex.Core.FileManagement.Commands.RegisterFileCommand.InvokeAndWait(context, xmlPath, null, null);
                    Melmedex.Core.FileManagement.Commands.AssociateFileWithContainerCommand.InvokeAndWait(context, outputXMLFile, currentContainer);
                }
            }

            // Success is set to true whenever this point is reached, because every failure above
            // is thrown instead of reported.
            return new AssemblyOutput
            {
                Success = true,
                ModelAssemblyOutput = modelAssemblyOutput,
                ModelAssemblyFileOptions = modelAssemblyFileOptions,
                AssemblyOptions = assemblyOptions
            };
        }
    }
}
