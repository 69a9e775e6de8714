/*
 * Carries one legacy simulation database entry into an already created project system: the model,
 * mesh, setup, solution and results data get the legacy IDs, files are moved or copied into the
 * project folders, and materials are reimported. The helper copies the legacy record through its
 * base constructor and then acts as a shared workspace, with the caller-set context, system and
 * flags alongside the data references that each setup step fills in. SetupProject runs the steps
 * in a fixed order, because later steps read references such as geomRef, modelRef and setupRef
 * that earlier steps assign. CompareTo lets a list of helpers be sorted so that linked
 * environments come before the environments that depend on them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melviren.Simulation.RemoteItf;
using Melmedex.Utilities;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Extends the legacy record with the project context and the data references that SetupProject
    /// creates. The commandContext and system properties must be set before SetupProject is called,
    /// because every lookup and command inside it goes through them.
    /// </summary>
    public class legacyDSDBDataHelper : LegacyDSDBData, IComparable<legacyDSDBDataHelper>
    {
        /// <summary>
        /// Backed by its own field, which defaults to "Any" and is independent of the AnalysisType
        /// value passed to the base constructor.
        /// </summary>
        public String analysisType
        {
            get { return _analysisType; }
            set { _analysisType = value; }
        }
        public String physicsType
        {
            get { return _physicsType; }
            set { _physicsType = value; }
        }
        /// <summary>
        /// Defaults to "Mesh" until a caller assigns another value.
        /// </summary>
        public String systemTemplateName
        {
            get { return _systemTemplateName; }
            set { _systemTemplateName = value; }
        }
        public string connectionGuid
        {
            get { return _connectionGuid; }
            set { _connectionGuid = value; }
        }
        /// <summary>
        /// Only a root system has its CAD file assigned in SetupFileAndGeom; other systems skip
        /// that command.
        /// </summary>
        public bool bIsRootSystem
        {
            get { return _bIsRootSystem; }
            set { _bIsRootSystem = value;}
        }
        /// <summary>
        /// The project system that every Geometry, model, mesh, setup, solution, results and
        /// connection lookup in this class is scoped to.
        /// </summary>
        public DataReference system
        {
            get { return _system; }
            set { _system = value; }
        }
        public DataReference template
        {
            get { return _template; }
            set { _template = value; }
        }
        /// <summary>
        /// Every query, property set and command in this class runs through this context, so it
        /// must be set before SetupProject is called.
        /// </summary>
        public IFullContext commandContext
        {
            get { return _commandContext; }
            set { _commandContext = value; }
        }
        /// <summary>
        /// When false, ExtractLegacySolverFiles returns without copying solver files or the thermal
        /// results file.
        /// </summary>
        public bool ProcessLegacySolutionFiles
        {
            get { return _bProcessLegacySolutionFiles; }
            set { _bProcessLegacySolutionFiles = value; }
        }
        /// <summary>
        /// Controls whether the ".acmo" companion of the legacy database file is moved or copied,
        /// registered, and flagged on the mesh properties.
        /// </summary>
        public bool SaveMeshFileInSeparateFile
        {
            get;
            set;
        }
        /// <summary>
        /// Set to true once SetupEngData finishes a material import; a caller can set it beforehand
        /// to skip the material import entirely.
        /// </summary>
        public bool ProcessedEDA
        {
            get { return _bProcessedEDA; }
            set { _bProcessedEDA = value; }
        }

        /// <summary>
        /// Uses the defaults: legacy solution files are processed and the mesh is kept inside the
        /// main database file.
        /// </summary>
        public legacyDSDBDataHelper(Melviren.Simulation.RemoteItf.LegacyDSDBData legacyDSDBData) : this(legacyDSDBData, true, false)
        { }


        /// <summary>
        /// These defaults last only until a constructor or caller overwrites them.
        /// </summary>
        private bool _bProcessLegacySolutionFiles = true;
        private String _analysisType = "Any";
        private String _physicsType = "Any";
        private String _systemTemplateName = "Mesh";
        /// <summary>
        /// Each list from the source record is passed to the base as a new List, so later changes
        /// to these lists do not reach the source record's lists. GeometryPreferences is cast to
        /// List&lt;Object&gt;, so a source holding any other type throws InvalidCastException here.
        /// </summary>
        public legacyDSDBDataHelper(Melviren.Simulation.RemoteItf.LegacyDSDBData legacyDSDBData, bool processLegacySolverFiles, bool saveMeshFileInSeparateFile)
            : base(legacyDSDBData.ModelName, legacyDSDBData.AnalysisType, legacyDSDBData.PhysicsType, legacyDSDBData.ModelID, legacyDSDBData.PrototypeID, legacyDSDBData.MeshID, legacyDSDBData.EnvID, legacyDSDBData.AnswerSetID, legacyDSDBData.AnswerSetName,
                legacyDSDBData.LegacyDSDBPath, legacyDSDBData.CadFilePath, legacyDSDBData.EnvName, legacyDSDBData.EngineeringDataPath, legacyDSDBData.MaterialPropertySuppressionPath, new List<String>(legacyDSDBData.LinkedEnvironments), new List<String>(legacyDSDBData.ModelStates), legacyDSDBData.SolverFilesDir,
                legacyDSDBData.SolverTarget, legacyDSDBData.FutureIntent, legacyDSDBData.ImagesDirName, legacyDSDBData.ContactToolName, legacyDSDBData.ThermalResultFile,
                legacyDSDBData.Multiphysics, legacyDSDBData.PhysicsList, new List<CreateParameterArgs>(legacyDSDBData.ParameterListModel), new List<CreateParameterArgs>(legacyDSDBData.ParameterListEnv), new List<CreateParameterArgs>(legacyDSDBData.ParameterListDM), new List<Object>((List<Object>)legacyDSDBData.GeometryPreferences), new List<String>(legacyDSDBData.FiguresAndImagesList))
        {
            this.SaveMeshFileInSeparateFile = false;
            // Only the last assignment to SaveMeshFileInSeparateFile counts, so the constructor
            // argument decides the value.
            this.ProcessLegacySolutionFiles = processLegacySolverFiles;
            this.SaveMeshFileInSeparateFile = saveMeshFileInSeparateFile;
        }

        //
        // Helper funciton used to properly order environemnts, Solution is first followed by its children and then others
        //
        public int CompareTo(legacyDSDBDataHelper other)
        {
            // If the other entry lists this entry's EnvID as linked, this entry sorts first. For
            // example, if B.LinkedEnvironments contains A.EnvID, then A.CompareTo(B) returns -1.
            if (other.LinkedEnvironments.Contains(this.EnvID))
                return -1;
            else if (this.LinkedEnvironments.Contains(other.EnvID))
                return 1;
            // Entries that do not list each other compare as equal, so sorting leaves no defined
            // order between unrelated environments.
            return 0;
        }

        //
        // Project data starts here
        //

        public DataReference geomRef
        {
            get { return _geomRef; }
            set { _geomRef = value; }
        }
        /// <summary>
        /// Assigned in SetupFileAndGeom; every later step reads it, and a null value there makes
        /// those steps fail.
        /// </summary>
        public DataReference modelRef
        {
            get { return _modelRef; }
            set { _modelRef = value; }
        }
        /// <summary>
        /// The file-type reference that RegisterFileCommand uses when it registers the copied
        /// legacy database file.
        /// </summary>
        public DataReference dsdbRef
        {
            get { return _dsdbRef; }
            set { _dsdbRef = value; }
        }
        /// <summary>
        /// Assigned only when the model had no file registered yet; otherwise it keeps its earlier
        /// value.
        /// </summary>
        public DataReference createdFileRef
        {
            get { return _createdFileRef; }
            set { _createdFileRef = value; }
        }
        /// <summary>
        /// Assigned in SetupIDs and may be null when the system has no mechanical mesh entity.
        /// </summary>
        public DataReference meshRef
        {
            get { return _meshRef; }
            set { _meshRef = value; }
        }
        /// <summary>
        /// Assigned in SetupIDs; while it is null, solver file extraction and the figure copy are
        /// skipped.
        /// </summary>
        public DataReference setupRef
        {
            get { return _setupRef; }
            set { _setupRef = value; }
        }
        public DataReference solutionRef
        {
            get { return _solutionRef; }
            set { _solutionRef = value; }
        }
        public DataReference resultsRef
        {
            get { return _resultsRef; }
            set { _resultsRef = value; }
        }
        /// <summary>
        /// Assigned by SetupConn, the last lookup, which does not depend on the other steps.
        /// </summary>
        public DataReference connectionRef
        {
            get { return _connectionRef; }
            set { _connectionRef = value; }
        }
        /// <summary>
        /// Found from the model container in SetupEngData; when none exists, the material import is
        /// skipped and ProcessedEDA stays false.
        /// </summary>
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference edContainerRef
        {
            get { return _edContainerRef; }
            set { _edContainerRef = value; }
        }
        public string systemTypeCombination
        {
            get { return _SystemTypeCombination; }
            set { _SystemTypeCombination = value; }
        }

        /// <summary>
        /// The order matters: SetupFileAndGeom assigns geomRef and modelRef, SetupGeomPrefs writes
        /// to geomRef, and SetupIDs, SetupEngData and SetupMultiphysics all read modelRef. SetupIDs
        /// also assigns setupRef before it starts the file extraction.
        /// </summary>
        public void SetupProject()
        {
            SetupFileAndGeom();
            SetupGeomPrefs();
            SetupIDs();
            SetupEngData();
            SetupConn();
            SetupMultiphysics();
        }

        void SetupMultiphysics()
        {
            // Non-multiphysics records leave the environment physics unchanged.
            if (!Multiphysics)
                return;
            // int.Parse throws FormatException when EnvID is not integer text, and that exception
            // is not caught here.
            MultiphysicsHelper.UpdateWorkbenchPhysicsForEnvironment(commandContext, modelRef.Container, int.Parse(EnvID), PhysicsList);
        }

        void SetupGeomPrefs()
        {
            // Legacy keys are already translated to current preference names at this point, and
            // duplicates are already removed.
            Dictionary<String, object> prefs = GetGeomPrefsFromList();
            foreach (KeyValuePair<String, object> kv in prefs)
            {
                String sVal = null;
                try
                {
                    sVal = kv.Value as String;
                }
                catch (Exception e)
                { }

                // Any non-null value passes this test, including an empty string, so only null
                // values are skipped.
                if (String.IsNullOrEmpty(sVal) == false || kv.Value != null)
                {
                    try
                    {
                        // A failure on one preference is traced and the loop moves on, so the
                        // other preferences are still applied.
                        DataModelHelper.SetProperty(commandContext, geomRef, kv.Key, kv.Value);
                    }
                    catch (Exception e)
                    {
                        AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, "Exception: " + e.Message);
                    }
                }
            }

        }

        /// <summary>
        /// Reads GeometryPreferences as a flat list of alternating key and value items. Each key is
        /// mapped through the WB1ToWB2Preferences table; keys without a mapping are dropped, and
        /// when two legacy keys map to the same name the first one wins. For example, [k1, true,
        /// k2, 5], where only k1 maps to p1, gives {p1: true}.
        /// </summary>
        Dictionary<String, Object> GetGeomPrefsFromList()
        {
            Dictionary<string, string> wb1towb2 = Melmedex.Simulation.Core.Addin.PreferenceHandler.WB1ToWB2Preferences;
            Dictionary<String, Object> returnVal = new Dictionary<string, object>();
            for (int i = 0; i < ((List<Object>)GeometryPreferences).Count; i += 2)
            {
                try
                {
                    String key3 = null;
                    // A non-string key throws on the cast, and a trailing key with no value throws
                    // on index i + 1. The empty catch skips either pair and keeps the rest.
                    if (wb1towb2.TryGetValue((String)((List<Object>)GeometryPreferences)[i], out key3) && returnVal.ContainsKey(key3) == false)
                        returnVal[key3] = ((List<Object>)GeometryPreferences)[i + 1];
                }
                catch (Exception e)
                { }
            }
            return returnVal;
        }

        void SetupFileAndGeom()
        {
            // An empty plug-in name is passed when the CAD file is assigned.
            string CadPluginName = "";
            geomRef = ProjectHierarchyHelpers.GetSimulationDataReference("Geometry", commandContext, system);
            if (bIsRootSystem)
            {
                ArgumentDictionary tmpArgs = new ArgumentDictionary();
                tmpArgs.Add("FilePath", CadFilePath);
                tmpArgs.Add("PlugInName", CadPluginName);
                tmpArgs.Add("GeometryContainer", geomRef.Container);
                // Waiting for the command means the CAD file is set before the model containers
                // are created.
                this.commandContext.InvokeAsync("DesignModeler.SetCADFile", tmpArgs).Wait();
            }
            //
            // Create the Model System's containers
            //
            CreateModelContainer.CreateDataObjects(commandContext, ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Simulation.Core.Addin:SimulationModel", commandContext, system));

            modelRef = ProjectHierarchyHelpers.GetSimulationDataReference("MechanicalModel", commandContext, system);
            dsdbRef = Addin.GetSimFileRef(commandContext);
            DataReference acmoRef = Addin.GetSimMeshFileRef(commandContext);

            // use unique ID to name the DS and Mesh files
            string sysID = ProjectHierarchyHelpers.GetSystemIDForContainer(commandContext, modelRef.Container);
            String targetDirectory = this.commandContext.Project.FileManager.GetGlobalAddinWorkDirectoryPath("MECH");
            // Copy legacy DS.dat file to the project directory if one doesn't already exist
            try
            {

                // Replace swaps every occurrence of the old base name anywhere in the path for the
                // system ID, and GetFileName then keeps only the last segment. For example,
                // "/w/job/job.dat" with system ID "S1" becomes "/w/S1/S1.dat", and the result is
                // "S1.dat".
                String fileName = Path.GetFileName(LegacyDSDBPath.Replace(Path.GetFileNameWithoutExtension(LegacyDSDBPath), sysID));
                String targetPath = Path.Combine(targetDirectory, fileName);
                String targetAcmoPath = targetPath + ".acmo";
                try
                {
                    // An existing target is never replaced, so running this again keeps the file
                    // already in the project.
                    if (!File.Exists(targetPath))
                        File.Move(LegacyDSDBPath, targetPath);
                    if (this.SaveMeshFileInSeparateFile == true && !File.Exists(targetAcmoPath))
                        File.Move(LegacyDSDBPath + ".acmo", targetAcmoPath);
                }
                catch (Exception e)
                {
                    // If a move throws, the same files are copied instead, with overwrite; the
                    // existence checks still protect a target that is already in place.
                    if (!File.Exists(targetPath))
                        File.Copy(LegacyDSDBPath, targetPath, true);
                    if (this.SaveMeshFileInSeparateFile == true && !File.Exists(targetAcmoPath))
                        File.Copy(LegacyDSDBPath + ".acmo", targetAcmoPath, true);
                }
                // update solver file path so it can be registered with backup2
                if (File.Exists(targetPath))
                    LegacyDSDBPath = targetPath;
            }
            catch (Exception e)
            {

            }

            //register the solver file with the model
            DataReference fileRef = DataModelHelper.GetProperty<DataReference>(commandContext, modelRef, "File");
            // Snapshot of the files currently registered, used to decide whether the model's File
            // and MeshFile references are still valid.
            DataReferenceSet drs = new DataReferenceSet(GetCurrentRegisteredFilesQuery.InvokeAndWait(commandContext));
            // A file is registered only when the model has no File reference or that reference is
            // no longer registered, so a second run does not register a duplicate.
            if (fileRef == null || !drs.Contains(fileRef))
            {
                createdFileRef = RegisterFileCommand.InvokeAndWait(commandContext, LegacyDSDBPath, null, dsdbRef);
                DataModelHelper.SetProperty(commandContext, modelRef, "File", createdFileRef);
                AssociateFileWithContainerCommand.InvokeAndWait(commandContext, createdFileRef, modelRef.Container);
            }
            // register the acmo file ( used for copyback)
            if (this.SaveMeshFileInSeparateFile == true)
            {
                DataReference acmoFileRef = DataModelHelper.GetProperty<DataReference>(commandContext, modelRef, "MeshFile");
                // Same check as for the main file, applied to the ".acmo" file, which sits next to
                // LegacyDSDBPath with that suffix added.
                if (acmoFileRef == null || !drs.Contains(acmoFileRef))
                {
                    DataReference createdAcmoFileRef = RegisterFileCommand.InvokeAndWait(commandContext, LegacyDSDBPath + ".acmo", null, acmoRef);
                    DataModelHelper.SetProperty(commandContext, modelRef, "MeshFile", createdAcmoFileRef);
                    AssociateFileWithContainerCommand.InvokeAndWait(commandContext, createdAcmoFileRef, modelRef.Container);
                }
            }

            if (this.SaveMeshFileInSeparateFile == true)
            {
                // Uses the first SimulationMeshProperties reference in the model container, if any
                // exists.
                DataReference simMeshPropFile = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(commandContext, modelRef.Container, "SimulationMeshProperties"));
                if (simMeshPropFile != null)
                {
                    DataModelHelper.SetProperty(commandContext, simMeshPropFile, "saveMeshFileInSeparateFile", this.SaveMeshFileInSeparateFile);
                }
            }
        }

        /// <summary>
        /// Copies the legacy solver directory and an optional thermal result into the setup
        /// system's active directory. Every failure is swallowed, so a partial copy ends without
        /// any error reported to the caller.
        /// </summary>
        void ExtractLegacySolverFiles()
        {
            try
            {
                if (this.ProcessLegacySolutionFiles == false)
                    return;
                // setupRef must already be assigned; SetupIDs calls this method only when it is
                // not null.
                if (setupRef.Container == null)
                    return;
                string sysID = ProjectHierarchyHelpers.GetSystemIDForContainer(commandContext, setupRef.Container);
                string SolutionDir = commandContext.Project.FileManager.GetActiveAddinDirectoryPath(sysID, "MECH");

                // Copy solver files
                try
                {
                    if (!Directory.Exists(SolutionDir))
                        Directory.CreateDirectory(SolutionDir);

                    if (Directory.Exists(SolverFilesDir))
                    {
                        // Files that already exist in the solution directory are overwritten.
                        FileSystem.CopyDirectory(new DirectoryInfo(SolverFilesDir), new DirectoryInfo(SolutionDir), true, DuplicateFileResolvePolicy.Overwrite);
                    }
                }
                catch (Exception e)
                { }

                //
                // Copy the thermal results file
                //
                try
                {
                    // The thermal result is copied only after the solution directory exists, which
                    // the step above makes sure of.
                    if (!string.IsNullOrEmpty(ThermalResultFile) && File.Exists(ThermalResultFile) && Directory.Exists(SolutionDir))
                    {
                        // The file is always saved under the fixed name "file.rth", whatever the
                        // source file is called.
                        FileSystem.CopyFile(ThermalResultFile, Path.Combine(SolutionDir, "file.rth"), DuplicateFileResolvePolicy.Overwrite);
                    } // if thermal results file exists
                }
                catch (Exception e)
                { }
            }
            catch (Exception e)
            {

            }
        }
        /// <summary>
        /// Copies the legacy Contact Tool and figures folders into the model's work directory, then
        /// copies the listed figure files from there into the setup solution directory. Any
        /// failure, including a null modelRef or SolverFilesDir, ends in a catch without an error.
        /// </summary>
        void ExtractLegacySupportFiles()
        {
            try
            {
                if (modelRef.Container == null)
                    return;
                string sysID = ProjectHierarchyHelpers.GetSystemIDForContainer(commandContext, modelRef.Container);
                string WorkdirDir = this.commandContext.Project.FileManager.GetGlobalAddinWorkDirectoryPath("MECH");
                // Both target folders sit under the work directory in a subfolder named by the
                // model's system ID.
                string addinModelWorkDir = Path.Combine(WorkdirDir, sysID);

                string solverFilesLoc = SolverFilesDir.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar); //Sometimes the path comes in with a / at the end and DirectoryInfo doesnt handle that very Well
                // For example, "/a/b/sol/" is trimmed to "/a/b/sol", which gives the parent
                // "/a/b"; without the trim, the parent would be "/a/b/sol".
                string legacyDSDir = Directory.GetParent(solverFilesLoc).ToString();
                string figs_n_images_wb1 = "Figures and Images";
                string figs_n_images_wb2 = Path.Combine(addinModelWorkDir, figs_n_images_wb1);
                string contact_tool_wb1 = "Contact Tool";
                string contact_tool_wb2 = Path.Combine(addinModelWorkDir, contact_tool_wb1);

                try
                {
                    //
                    // Copy Contact Tool & figures n images information over.
                    //
                    if (Directory.Exists(legacyDSDir))
                    {
                        // Each legacy folder name is tried in two forms: with spaces turned into
                        // underscores, and with spaces kept.
                        string legacy_contact_tool_wb1_u = Path.Combine(legacyDSDir, DSReplaceSpecialChars(ContactToolName, true));
                        string legacy_contact_tool_wb1_nu = Path.Combine(legacyDSDir, DSReplaceSpecialChars(ContactToolName, false));
                        string figs_n_images_legacy_u = Path.Combine(legacyDSDir, DSReplaceSpecialChars(ImagesDirName, true));
                        string figs_n_images_legacy_nu = Path.Combine(legacyDSDir, DSReplaceSpecialChars(ImagesDirName, false));

                        // The underscore form is preferred; the form with spaces is used only when
                        // the underscore folder does not exist.
                        if (Directory.Exists(legacy_contact_tool_wb1_u))
                            FileSystem.CopyDirectory(new DirectoryInfo(legacy_contact_tool_wb1_u), new DirectoryInfo(contact_tool_wb2), true, DuplicateFileResolvePolicy.Overwrite);
                        else if (Directory.Exists(legacy_contact_tool_wb1_nu))
                            FileSystem.CopyDirectory(new DirectoryInfo(legacy_contact_tool_wb1_nu), new DirectoryInfo(contact_tool_wb2), true, DuplicateFileResolvePolicy.Overwrite);

                        if (Directory.Exists(figs_n_images_legacy_u))
                            FileSystem.CopyDirectory(new DirectoryInfo(figs_n_images_legacy_u), new DirectoryInfo(figs_n_images_wb2), true, DuplicateFileResolvePolicy.Overwrite);
                        else if (Directory.Exists(figs_n_images_legacy_nu))
                            FileSystem.CopyDirectory(new DirectoryInfo(figs_n_images_legacy_nu), new DirectoryInfo(figs_n_images_wb2), true, DuplicateFileResolvePolicy.Overwrite);
                    }
                }
                catch (Exception e)
                { }

                try
                {
                    // 
                    // Move figure and remote point images from Images folder to the solver working directory
                    //
                    if (FiguresAndImagesList.Count > 0 && setupRef != null && setupRef.Container != null)
                    {
                        string sysID2 = ProjectHierarchyHelpers.GetSystemIDForContainer(commandContext, setupRef.Container);
                        string SolutionDir = commandContext.Project.FileManager.GetActiveAddinDirectoryPath(sysID2, "MECH");
                        foreach (String fi in FiguresAndImagesList)
                        {
                            String sourcePath = Path.Combine(figs_n_images_wb2, fi);
                            // Listed files that are missing are skipped, and a failure on one file
                            // does not stop the rest.
                            if (File.Exists(sourcePath))
                            {
                                String targetPath = Path.Combine(SolutionDir, fi);
                                try
                                {
                                    FileSystem.CopyFile(sourcePath, targetPath, DuplicateFileResolvePolicy.Overwrite);
                                }
                                catch (Exception e) { }
                            }
                        }
                    }
                }
                catch (Exception e)
                { }
            }
            catch (Exception e)
            {

            }

        }



        /// <summary>
        /// Replaces each of \ / : * ? " &lt; &gt; | = with "_", also replaces spaces when
        /// savedOnUnix is true, and then trims trailing spaces. For example, "Contact Tool: A "
        /// gives "Contact_Tool__A_" when savedOnUnix is true and "Contact Tool_ A" when it is
        /// false.
        /// </summary>
        string DSReplaceSpecialChars(string str, bool savedOnUnix)
        {
            str = str.Replace("\\", "_");
            str = str.Replace("/", "_");
            str = str.Replace(":", "_");
            str = str.Replace("*", "_");
            str = str.Replace("?", "_");
            str = str.Replace("\"", "_");
            str = str.Replace("<", "_");
            str = str.Replace(">", "_");
            str = str.Replace("|", "_");
            str = str.Replace("=", "_");
            if (savedOnUnix)
                str = str.Replace(" ", "_");

            str = str.TrimEnd(' ');
            return str;
        }

        /// <summary>
        /// Writes the legacy model, prototype, mesh, environment, solution and answer-set IDs onto
        /// the matching entities, and assigns meshRef, setupRef, solutionRef and resultsRef along
        /// the way. The file extraction at the end needs these references, which is why it runs
        /// here and not earlier.
        /// </summary>
        void SetupIDs()
        {
            //
            // Model ID
            //
            SetEntityPropertyCommand.InvokeAndWait(commandContext, modelRef, "ModelId", ModelID);

            //
            // Prototype ID
            //
            SetEntityPropertyCommand.InvokeAndWait(commandContext, modelRef, "PrototypeId", PrototypeID);

            //
            // Mesh ID
            //
            meshRef = ProjectHierarchyHelpers.GetSimulationDataReference("MechanicalMesh", commandContext, system);
            // Systems without a mechanical mesh entity do not get a MeshId.
            if (meshRef != null)
                SetEntityPropertyCommand.InvokeAndWait(commandContext, meshRef, "MeshId", MeshID);

            //
            // Environment ID
            //
            Dictionary<String, String> attribs = DataModelHelper.GetProperty<Dictionary<String, String>>(commandContext, this.system, "Attributes");
            Dictionary<String, List<String>> listizedAttribs = new Dictionary<string, List<string>>();
            foreach (KeyValuePair<String, String> kvp in attribs)
                listizedAttribs.Add(kvp.Key, new List<String>(new String[] { kvp.Value }));

            TemplatePropertyRetriever.GetSystemType(listizedAttribs);

            DataSourceHelper helper = new DataSourceHelper(_commandContext);

            DataContainerReference setupContainer = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Simulation.Core.Addin:SimulationSetup", commandContext, system);
            if (setupContainer != null)
            {
                // The container's data objects are created first, so that the setup entity lookup
                // below can find an entity.
                CreateSetupContainer.CreateDataObjects(commandContext, setupContainer);
                setupRef = ProjectHierarchyHelpers.GetSimulationDataReference(helper.GetSimulationSetupEntityType(setupContainer), commandContext, system);
                if (setupRef != null)
                {
                    SetEntityPropertyCommand.InvokeAndWait(commandContext, setupRef, "EnvironmentId", EnvID);
                    DataModelHelper.SetProperty(commandContext, setupRef, "FutureIntent", this.FutureIntent);
                }
            }

            //
            // Solution ID
            //
            DataContainerReference solutionContainer = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Simulation.Core.Addin:SimulationSolution", commandContext, system);
            if (solutionContainer != null)
            {
                CreateSolutionContainer.CreateDataObjects(commandContext, solutionContainer);
                solutionRef = ProjectHierarchyHelpers.GetSimulationDataReference(helper.GetSimulationSolutionEntityType(solutionContainer), commandContext, system);
                // The same AnswerSetID value is written as ResultId here and as AnswerSetId on the
                // results entity.
                if (solutionRef != null)
                    SetEntityPropertyCommand.InvokeAndWait(commandContext, solutionRef, "ResultId", AnswerSetID);
            }

            //
            // Results ID
            //
            DataContainerReference resultsContainer = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Simulation.Core.Addin:SimulationResults", commandContext, system);
            if (resultsContainer != null)
            {
                CreateResultsContainer.CreateDataObjects(commandContext, resultsContainer);
                resultsRef = ProjectHierarchyHelpers.GetSimulationDataReference(helper.GetSimulationResultsEntityType(resultsContainer), commandContext, system);
                if (resultsRef != null)
                    SetEntityPropertyCommand.InvokeAndWait(commandContext, resultsRef, "AnswerSetId", AnswerSetID);
            }

            // Solver files need setupRef, but support files are extracted anyway; that method
            // checks setupRef again before copying figures.
            if (setupRef != null)
                ExtractLegacySolverFiles();
            ExtractLegacySupportFiles();
        } // setupIDs()

        /// <summary>
        /// Replaces the model's engineering data with the legacy materials and writes them to the
        /// resources file. Each command is waited on, so the steps run strictly in order: delete,
        /// read, unlink, suppress, write, register.
        /// </summary>
        void SetupEngData()
        {
            // Makes the import run once per helper; the flag is set only at the end of a complete
            // import.
            if (ProcessedEDA) return;
            edContainerRef = ProjectHierarchyHelpers.GetEDContainerFromModel(modelRef.Container, commandContext);
            if (edContainerRef != null)
            {
                // - Remove all materials from the engineering data file.
                Output<DataReferenceSet> allMatsOutput = new Output<DataReferenceSet>();
                ArgumentDictionary GetMaterialArgs = new ArgumentDictionary();
                GetMaterialArgs.Add("EngDataContainer", edContainerRef);
                GetMaterialArgs.Add("Query", null);
                GetMaterialArgs.Add("Materials", allMatsOutput);
                commandContext.InvokeAsync("EngData.GetMaterials", GetMaterialArgs).Wait();
                // Every material in the container is deleted, so only the legacy materials remain
                // after the read.
                foreach (DataReference mat in allMatsOutput.Get())
                {
                    ArgumentDictionary matArgs = new ArgumentDictionary();
                    matArgs.Add("Material", mat);
                    commandContext.InvokeAsync("EngData.DeleteMaterial", matArgs).Wait();
                }


                //  - Read in the materials from the legacy app
                ArgumentDictionary ReadMaterialArgs = new ArgumentDictionary();
                ReadMaterialArgs.Add("EngDataContainer", edContainerRef);
                ReadMaterialArgs.Add("Source", EngineeringDataPath);
                commandContext.InvokeAsync("EngData.ReadMaterials", ReadMaterialArgs).Wait();


                //  - Unlink all imported materials from the file.
                Output<DataReferenceSet> newMatsOutput = new Output<DataReferenceSet>();
                GetMaterialArgs = new ArgumentDictionary();
                GetMaterialArgs.Add("EngDataContainer", edContainerRef);
                GetMaterialArgs.Add("Query", null);
                GetMaterialArgs.Add("Materials", newMatsOutput);
                // The container is queried again so that the imported materials, not the deleted
                // ones, are unlinked.
                commandContext.InvokeAsync("EngData.GetMaterials", GetMaterialArgs).Wait();
                foreach (DataReference mat in newMatsOutput.Get())
                {
                    ArgumentDictionary matArgs = new ArgumentDictionary();
                    matArgs.Add("Material", mat);
                    commandContext.InvokeAsync("EngData.UnlinkMaterialFromSource", matArgs).Wait();
                }

                // - Suppress material properties.
                ArgumentDictionary SuppressArgs = new ArgumentDictionary();
                SuppressArgs.Add("EngDataContainer", edContainerRef);
                SuppressArgs.Add("Source", MaterialPropertySuppressionPath);
                commandContext.InvokeAsync("EngData.SuppressMaterialProperties", SuppressArgs).Wait();

                //  - Write out the materials into mat.xml format.
                String resourcesFnamev15 = Addin.GetResourcesFileName(this.commandContext, this.modelRef, this.modelRef.Container);
                Output<DataReferenceSet> matsOutput = new Output<DataReferenceSet>();
                GetMaterialArgs = new ArgumentDictionary();
                GetMaterialArgs.Add("EngDataContainer", edContainerRef);
                GetMaterialArgs.Add("Query", null);
                GetMaterialArgs.Add("Materials", matsOutput);
                // The third query gets the materials after suppression, which are the ones written
                // to the resources file.
                commandContext.InvokeAsync("EngData.GetMaterials", GetMaterialArgs).Wait();
                ArgumentDictionary WriteMaterialArgs = new ArgumentDictionary();
                WriteMaterialArgs.Add("MaterialList", matsOutput.Get());
                WriteMaterialArgs.Add("Target", resourcesFnamev15);
                WriteMaterialArgs.Add("Format", "MatML31");// this could be "MatML21" for older formats
                WriteMaterialArgs.Add("UnitSystem", "DS_SOLV_MKS");
                // Suppressed properties are left out, and an existing target file or material is
                // overwritten.
                WriteMaterialArgs.Add("IgnoreSuppressed", true);
                WriteMaterialArgs.Add("ReplaceMaterial", true);
                WriteMaterialArgs.Add("OverwriteTarget", true);
                WriteMaterialArgs.Add("ApplyScaleOffset", false);
                WriteMaterialArgs.Add("WriteDataTransferIDs", true);
                commandContext.InvokeAsync("EngData.WriteMaterials", WriteMaterialArgs).Wait();

                DataReference edaFileRef = GetFileTypeQuery.InvokeAndWait(this.commandContext, "EngineeringData");
                // The written file is registered as an EngineeringData file and then stored as the
                // model's EdaFile.
                DataReference edaFile = RegisterFileCommand.InvokeAndWait(this.commandContext, resourcesFnamev15, null, edaFileRef);
                DataModelHelper.SetProperty(this.commandContext, modelRef, "EdaFile", edaFile);
                Dictionary<String, Dictionary<DataContainerReference, List<DataReference>>> refDict = new Dictionary<string, Dictionary<DataContainerReference, List<DataReference>>>();
                refDict.Add("EngineeringData", new Dictionary<DataContainerReference, List<DataReference>> { { edContainerRef, new List<DataReference> { edaFile } } });
                // The cached source map links the engineering data container to the single
                // registered file.
                ModelSourceHelper.UpdateCachedSources(this.commandContext, modelRef, refDict, true);

                // This flag is not reached when no engineering data container exists, so a later
                // call tries the import again.
                ProcessedEDA = true;
            }
        }

        void SetupConn()
        {
            // May be null when the system has no SimulationConnection entity.
            this.connectionRef = ProjectHierarchyHelpers.GetSimulationDataReference("SimulationConnection", this.commandContext, this.system);
        }

        private bool _bIsRootSystem;
        private DataReference _system;
        private DataReference _template;
        private IFullContext _commandContext;
        private String _connectionGuid;


        /// <summary>
        /// Backing field for ProcessedEDA.
        /// </summary>
        private bool _bProcessedEDA;

        private DataReference _geomRef;
        private DataReference _modelRef;
        private DataReference _dsdbRef;
        private DataReference _createdFileRef;
        private DataReference _meshRef;
        private DataReference _setupRef;
        private DataReference _solutionRef;
        private DataReference _resultsRef;
        private DataReference _connectionRef;
        private Melmedex.Core.DataModel.ProjectSystem.DataContainerReference _edContainerRef;

        private String _SystemTypeCombination;

    }
}
