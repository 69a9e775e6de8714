namespace Melmedex.FEModeler.Core.Commands
{
    using System;
    using System.Collections.Generic;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.FileManagement.Commands;
    using Melmedex.Core.Locale;
    using Melmedex.FEModeler.Core.DataModel;
    using Melviren.FEModeler.RemoteItf;
    using Melmedex.ProjectSchematic.Commands;
    using Melmedex.ProjectSchematic.Queries;

    /// <summary float="False">
    ///  This command imports a legacy FE Modeler database from a FEDB file (up to R11.0 SP1). It then automatically create the necessary FE Modeler system in the 
    ///  Project Schematic and creates aldo the possible links to other systems.
    /// </summary>
    [Command("ImportLegacyDatabase", Namespace = "FEModeler", Exposure = ExposureLevel.Internal)]
    public class ImportLegacyDatabase : FEMCommand
    {
        /// <summary>
        /// The file path of the legacy FE Modeler database (.fedb file)
        /// </summary>
        [Parameter(SpecType = typeof(FilePathSpec))]
        public string FilePath;

        /// <summary>
        /// This optional parameter is a list of all the parameters that were already extracted by the precedent calls of the Import feature.
        ///  Note that the list must be empty but it must - at least - exist.
        /// </summary>
        [Parameter(IsOptional = true)]
        public List<ParameshParameter> Parameters;

        /// <summary>
        /// This optional parameter is a string representing the file of a possible Mechanical legacy database input mesh.
        /// </summary>
        [Parameter(IsOptional = true)]
        public string ParentDSDB;

        /// <summary>
        /// The result is a reference to the newly created FE Modeler system.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> CreatedSystem;

        /// <summary>
        /// Set by CreateEmptyFEModelerSystem; every later step and the failure cleanup use this
        /// container, so that method must run first.
        /// </summary>
        private DataContainerReference Container;
        /// <summary>
        /// Kept so the failure callback can delete the system it created.
        /// </summary>
        private DataReference m_System;
        private IFullContext m_Context;

        /// <summary>
        ///   Executes the command.
        /// </summary>
        /// <param name="context"> The context in which to execute the command.  </param>
        public override void ExecuteCommand(IFullContext context)
        {
            // We need to create an empty FEModeler system in the Project Schematic 
            // but also in the FEED. That way Addin.GetFEMEditorConnection() will be able to run
            // and we will be able to call the ImportLegacyDatabase() feature on the local connection.
            CreateEmptyFEModelerSystem(context);

            // We first need to create a FEModeler Container and the corresponding
            // DataContainerReference and connection in the Static Container.  
            bool noBatchMode = Environment.GetEnvironmentVariable("MELVIREN_FE_NOBATCHMODE") != null;
            // The editor must be started on the new container before GetFEMEditorConnection is
            // called; when MELVIREN_FE_NOBATCHMODE is set to any value, even an empty one,
            // noBatchMode is true.
            StartInvoker.InvokeAndWait(context, this.Container, noBatchMode);

            // Get the Editor connection object and check status
            EditorConnection editorConnection = Addin.GetFEMEditorConnection(context, this.Container);
            // Both a missing connection and a stopped editor stop the command here, before the
            // failure cleanup is set up, so the system created above stays in place.
            if (editorConnection == null)
            {
                throw new InvalidOperationException("The EditorConnection object should exist");
            }
            else if (!editorConnection.IsRunning)
            {
                throw new InvalidOperationException("The EditorConnection object exists indeed but should be running");
            }

            // The editor works in the directory of the system
            string systemDirectoryName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, this.Container);
            // The separator is appended when missing because the editor gets this directory as a
            // plain string, for example "...\FEModeler" becomes "...\FEModeler\".
            string workingDirectory = context.Project.FileManager.GetActiveAddinDirectoryPath(systemDirectoryName, "FEModeler");
            if (!workingDirectory.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                workingDirectory += System.IO.Path.DirectorySeparatorChar;
            }

            // We call the ImportLegacyDatabase() feature on the local connection.
            // We first need to feed the editor with the list of parameters 
            // that were extracted already from the input (if the client request some).
            if (Parameters != null)
            {
                // Sent before ImportLegacyDatabase so the editor knows the parameters extracted by
                // earlier imports; when Parameters is null this step is skipped.
                editorConnection.CallEditorMember("AddLegacyParameters",
                    new object[] { Parameters },
                    Message.Format("An error occurred while processing the legacy parameters"));
            }

            // The failure callback passed below has no parameters, so it reads the context from
            // this field; it must be set before the import call or the cleanup would run with a
            // null context.
            m_Context = context;
            LegacyFEDBData  extractedLegacyFEDBData = editorConnection.CallEditorMember<LegacyFEDBData>(
                                                            "ImportLegacyDatabase",
                                                            new object[] { workingDirectory, this.FilePath, "FEM" },
                                                            Message.Format("An error occurred while importing the FE Modeler legacy database \"{0}\"", this.FilePath),
                                                            ProcessImportationFailure);

            // A failed call goes through ProcessImportationFailure; this check covers a call that
            // returns without data.
            if (extractedLegacyFEDBData == null)
            {
                throw new InvalidOperationException("The Extracted Legacy data should not be null");
            }

            // Monitor all the warning messages coming from the 
            // ImportLegacyDatabase() feature and publish them in the error window of the workbench
            ProcessWarningMessages(editorConnection);

            // Depending on the way the FEDB file was defined one this is either an input mesh or an imported mesh
            PopulateEmptySystemFromLegacy(extractedLegacyFEDBData, context);

            // Finally we need to connect all the parameters previously extracted 
            // from the FE Modeler legacy FEDB
            ConnectParameters(extractedLegacyFEDBData, context);

            // All went fine so we clearly exit the session without saving.
            ExitInvoker.InvokeAndWait(context, this.Container, ExitCommand.ExitOptions.ExitWithoutSaving);

            // Turn automatic update to On
            AutomaticUpdateSetupCommand.InvokeAndWait(context, this.Container);
        }
        /// <summary>
        ///   The validation step, ensuring that the arguments are valid.
        /// </summary>
        /// <param name="context"> The context in which to validate the arguments.  </param>
        public override void ValidateArguments(IFullContext context)
        {
            // Runs before ExecuteCommand, so the import never starts with an empty path or a file
            // that is not there.
            if (String.IsNullOrEmpty(this.FilePath))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The FilePath parameter must not be null or empty."));
            }
            if (!System.IO.File.Exists(this.FilePath))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The FilePath parameter must point to an existing file."));
            }
        }
        /// <summary>
        ///   Create the FEModeler system in the Project Schematic and in the FEED as well
        /// </summary>
        /// <param name="context"> The context.  </param>
        private void CreateEmptyFEModelerSystem(IFullContext context)
        {
            // -- Create a Finite Element Model (FEModeler) system in Project Workspace
            // Get the static schematic container (usually there is only one in the project).
            DataContainerReference schematicContainer = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            if (schematicContainer == null)
            {
                throw new InvalidOperationException("The Schematic Container should not be null");
            }

            // Look for FEModeler template
            string templateName = "Finite Element Model";
            DataReference templateMetaDataReference = null;
            IEnumerable<DataReference> metaDataRefs = ProjectSchematicHelper.GetDataReferencesByType(context, schematicContainer, "Template");
            // The first template whose name matches exactly is taken; if none matches, the command
            // stops before it creates anything.
            foreach (DataReference metaDataRef in metaDataRefs)
            {
                if (metaDataRef.Name == templateName)
                {
                    templateMetaDataReference = metaDataRef;
                    break;
                }
            }

            if (templateMetaDataReference == null)
            {
                throw new InvalidOperationException("The FE Modeler Template should not be null");
            }

            // Create a Finite Element Model System
            m_System = CreateSystemFromTemplateCommand.InvokeAndWait(context, templateMetaDataReference, templateName);
            // The new system is also handed back to the caller, who gets it even if the import
            // then fails and removes it.
            Output.SetIfNotNull(CreatedSystem, m_System);

            // Create the FeModeler container for the newly created FEModeler system
            Container = Addin.GetContainerFromSystemAndType("Melmedex.FEModeler.Core.Addin:FEMSetup", context, m_System);
        }
        /// <summary>
        /// This method connects all the parameters extracted from the FEDB file 
        /// to the newly created FE Modeler system.
        /// </summary>
        /// <param name="legacyFEDBData"> This data holds all the legacy data injected to the connection </param>
        /// <param name="context"> Circulating Context. </param>
        private void ConnectParameters(LegacyFEDBData legacyFEDBData, IFullContext context)
        {
            // We connect all the parameters to the newly created system
            foreach (KeyValuePair<string, double> drDsPara in legacyFEDBData.Parameters)
            {
                // The handler is fetched again on each pass, and it uses the add-in's static
                // context, not the context passed to this method; if the data holds no parameters,
                // nothing is added.
                ParameterHandlerObject parameterHandlerObject = Addin.GetFEMParameterHandlerObj(Melmedex.FEModeler.Core.Addin.Context, this.Container);
                parameterHandlerObject.AddParameter(Melmedex.FEModeler.Core.Addin.Context, this.Container, drDsPara.Key, drDsPara.Value);
            }
        }
        /// <summary>
        /// This method copies all the two major FEDB fragments to the newly created FE Modeler system
        /// </summary>
        /// <param name="legacyFEDBData">The legacy FEDB data that contains the FEM and the RSX file paths </param>
        /// <param name="context">Circulating Context.</param>
        private void PopulateEmptySystemFromLegacy(LegacyFEDBData legacyFEDBData, IFullContext context)
        {
            // Fetched before the mesh is added; the same reference is bound again below to read
            // its InputMeshes.
            DataReference feModelRef = Addin.GetFEMModel(context, Container);

            // First we need to create an Input File node
            if (!String.IsNullOrEmpty(legacyFEDBData.InputFileName))
            {
                // The type match is exact and case-sensitive; any other value, null included,
                // throws, and a throw here happens after the editor call, so it does not reach the
                // failure cleanup.
                switch (legacyFEDBData.InputFileType)
                {
                    case "Abaqus":
                        AddMeshFileInvoker.InvokeAndWait(context, Container, legacyFEDBData.InputFileName, ModelType.Abaqus, true);
                        break;
                    case "MechAPDLCDB":
                        AddMeshFileInvoker.InvokeAndWait(context, Container, legacyFEDBData.InputFileName, ModelType.MechAPDLCDB, true);
                        break;
                    case "Nastran":
                        AddMeshFileInvoker.InvokeAndWait(context, Container, legacyFEDBData.InputFileName, ModelType.Nastran, true);
                        break;
                    case "Simulation":
                        // The extension match ignores case, so ".CMDB" is loaded as CMDB too.
                        if (String.Equals(System.IO.Path.GetExtension(legacyFEDBData.InputFileName), ".cmdb", StringComparison.OrdinalIgnoreCase))
                        {
                            AddMeshFileInvoker.InvokeAndWait(context, Container, legacyFEDBData.InputFileName, ModelType.CMDB, true);
                        }
                        else
                        {
                            AddMeshFileInvoker.InvokeAndWait(context, Container, legacyFEDBData.InputFileName, ModelType.SimulationSetup, true);
                        }
                        break;
                    case "STL":
                        AddMeshFileInvoker.InvokeAndWait(context, Container, legacyFEDBData.InputFileName, ModelType.STL, true);
                        break;
                    default:
                        throw new InvalidOperationException("We don't know the type of the Input File");
                }
            }
            else if (!String.IsNullOrEmpty(this.ParentDSDB))
            {
                // A ParentDSDB is used only when the database names no input file of its own, and
                // it is always loaded as SimulationSetup.
                AddMeshFileInvoker.InvokeAndWait(context, Container, this.ParentDSDB, ModelType.SimulationSetup, true);
            }
            else
            {
                // This only publishes an error and goes on; the input mesh lookup further down
                // needs a mesh node to exist.
                ErrorHelper.PublishErrorMessage(Message.Format("We couldn't find the Input File for the legacy database: {0}.", this.FilePath));
            }

            // We set the import state to user imported in order to prevent OBPL exposure parameters to be created
            DataReference femInternalModel = Addin.GetFEMInternalModel(context, Container);
            // The status must be Imported before the files are registered, so no OBPL exposure
            // parameters are created for this model.
            DataModelHelper.SetProperty<ImportationStatus>(context, femInternalModel, "UserFileImported", ImportationStatus.Imported);

            // Add the FEM and RSX files
            DataReference fileTypeReference = Addin.GetFEMFileTypeRef(context);
            // The FEM file is registered, joined to the container, then linked on the model both
            // as a reference and as a path; the RSX file below follows the same order.
            DataReference femFileRef = RegisterFileCommand.InvokeAndWait(context, legacyFEDBData.FEMFilePath, null, fileTypeReference);
            AssociateFileWithContainerCommand.InvokeAndWait(context, femFileRef, Container);
            DataModelHelper.SetProperty<DataReference>(context, feModelRef, "FEMFile", femFileRef);
            Addin.SetPropertyForProjectFile(context, feModelRef, "FEMFilePath", legacyFEDBData.FEMFilePath);

            DataReference rsxFileTypeReference = Addin.GetRSXFileTypeRef(context);
            DataReference rsxFileRef = RegisterFileCommand.InvokeAndWait(context, legacyFEDBData.RSXFilePath, null, rsxFileTypeReference);
            AssociateFileWithContainerCommand.InvokeAndWait(context, rsxFileRef, Container);
            DataModelHelper.SetProperty<DataReference>(context, feModelRef, "RSXFile", rsxFileRef);
            Addin.SetPropertyForProjectFile(context, feModelRef, "RSXFilePath", legacyFEDBData.RSXFilePath);

            // Copy File Information
            string unitSystemString = "MKS_STANDARD";
            // Any unit system string not listed below, including null, falls back to MKS_STANDARD,
            // the same value as DS_SOLV_MKS.
            if (legacyFEDBData.UnitSystem == "DS_SOLV_MKS") { unitSystemString = "MKS_STANDARD"; }
            else if (legacyFEDBData.UnitSystem == "DS_SOLV_CGS") { unitSystemString = "CGS_CONSISTENT"; }
            else if (legacyFEDBData.UnitSystem == "DS_SOLV_NMM") { unitSystemString = "NMM_CONSISTENT"; }
            else if (legacyFEDBData.UnitSystem == "DS_SOLV_BFT") { unitSystemString = "BFT_CONSISTENT"; }
            else if (legacyFEDBData.UnitSystem == "DS_SOLV_BIN") { unitSystemString = "BIN_CONSISTENT"; }
            else if (legacyFEDBData.UnitSystem == "DS_SOLV_UMKS") { unitSystemString = "UMKS_CONSISTENT"; }

            // Only the first input mesh gets the unit system and body grouping, so a mesh node
            // must exist by now; if no input file and no ParentDSDB were given, only an error is
            // published above and indexing [0] here may fail.
            DataReference inputMeshRef = DataModelHelper.TryBind<ModelObject>(context, feModelRef).InputMeshes[0];
            DataModelHelper.SetProperty<string[]>(context, inputMeshRef, "UnitSystem", new string[] { unitSystemString });
            DataModelHelper.SetProperty<BodyGrouping>(context, inputMeshRef, "BodyGrouping", legacyFEDBData.BodyGrouping);
        }
        /// <summary>
        /// This method is called if an error occurs during the importation. 
        /// When that happens, the context must me properly shut down and the newly
        /// created system must be removed.
        /// </summary>
        private void ProcessImportationFailure()
        {
            // Kill rather than ExitWithoutSaving, since the editor may be in an unknown state
            // after a failed import; it runs before the delete so the system is not removed while
            // its editor is still attached.
            ExitInvoker.InvokeAndWait(m_Context, this.Container, ExitCommand.ExitOptions.Kill);

            // Removes the system created at the start, so a failed import leaves nothing in the
            // Project Schematic.
            DeleteSystemCommand.InvokeAndWait(m_Context, m_System);
        }
        /// <summary>
        /// This method process all the warning messages
        /// </summary>
        /// <param name="editorConnection">The FEM editor connection</param>
        private void ProcessWarningMessages(EditorConnection editorConnection)
        {
            // Get all warning messages
            List<FEModelerMessage> messages = editorConnection.TakeOutMessages(MessageType.Warning);

            // Publish
            foreach (FEModelerMessage message in messages)
            {
                // Warnings go to the workbench and do not stop the import; they are taken out of
                // the connection as they are read.
                ErrorHelper.PublishWarningMessage(message.Message);
            }
        }
    }
}
