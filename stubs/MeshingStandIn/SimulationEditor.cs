// Stand-in of the external Simulation editor program (the Meshing editor program started with -DSApplet -port N
// [-b] [-readonly]): the model of an editor database (a text file of "environment <id>=<physics>|<analysis>|<solver>"
// lines), opened, queried and closed, and the geometry attached to its model (a CAD file in the modeler stand-in's
// plain format, read by its GeometryModel). No licence can be had: the licence calls answer unlicensed, so the add-in's
// licence enforcement refuses every start that requires one (solves, scripts, saving) and the editor only shows a
// database. Calls the add-in's jobs do not make are not stood in and say so.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Melviren.ModelConverter.RemoteLib;
using Melviren.ModelConverter.RemoteLib.AddinWorkflow;
using Melviren.Simulation.RemoteItf;
using Melmedex.DesignModelerStandIn;

namespace Melmedex.MeshingStandIn
{
    public class SimulationEditor : MarshalByRefObject, ISimulationHelper
    {
        private const int ModelId = 1, ResultIdOffset = 1000;
        // The unit system a new database is made with (metric: m, kg, N, s).
        private const string DatabaseUnitSystem = "WBUST_StandardMKS";

        private readonly bool batch;
        private readonly bool readOnly;
        private readonly ManualResetEvent ready = new ManualResetEvent(false);
        private readonly Dictionary<int, string> environments = new Dictionary<int, string>();
        private readonly List<CreateParameterArgs> parameters = new List<CreateParameterArgs>();
        private readonly Dictionary<int, string> directories = new Dictionary<int, string>();
        private readonly Dictionary<int, string> captions = new Dictionary<int, string>();
        private readonly Dictionary<int, string> objectCellIds = new Dictionary<int, string>();
        private readonly Dictionary<string, string> cellIds = new Dictionary<string, string>();
        private readonly Dictionary<string, object> preferences = new Dictionary<string, object>();
        private readonly Dictionary<int, string> externalData = new Dictionary<int, string>();
        private List<string[]> filters = new List<string[]>();
        // The editor starts with a new, unnamed database (empty); null once it is closed.
        private string database = "";
        private GeometryModel geometry;
        private int meshId;
        private string lastUpdateStatus;
        private int nextId = 2;
        private int locks;
        private bool windowShown;
        private bool synchronousEvents;

        public readonly ManualResetEvent Closed = new ManualResetEvent(false);

        public SimulationEditor(bool batch, bool readOnly)
        {
            this.batch = batch;
            this.readOnly = readOnly;
            windowShown = !batch;
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Ready()
        {
            ready.Set();
        }

        private static InvalidOperationException NoLicence(string what)
        {
            return new InvalidOperationException(what + " needs a Mechanical licence, which the editor does not have.");
        }

        private static NotSupportedException NotStoodIn([System.Runtime.CompilerServices.CallerMemberName] string member = null)
        {
            return new NotSupportedException("The editor's stand-in does not serve " + member + ".");
        }

        private void RequireDatabase()
        {
            if (database == null)
                throw new InvalidOperationException("No Mechanical database is open.");
        }

        public void ActivateWB(bool isMechanicalBatchMode)
        {
            windowShown = !isMechanicalBatchMode;
        }

        public bool AllMechanicalEditorObjectsLicensed()
        {
            return false;
        }

        public void AllUpdatesCompleted(string updateStatus)
        {
            lastUpdateStatus = updateStatus;
        }

        public void ApplyFiltering(bool bAddEnvironment, bool bNotifyChange)
        {
        }

        public bool AreTherePendingRsmJobs()
        {
            return false;
        }

        public ModelAssemblyOutput Assemble(ref ModelAssemblyFileOptions modelAssemblyFileOptions, ref AssemblyOptions assemblyOptions)
        {
            throw NotStoodIn();
        }

        public bool AssembleDatabases(ModelAssemblyFileOptions modelAssemblyFileOptions, AssemblyOptions assemblyOptions)
        {
            throw NotStoodIn();
        }

        public int AttachAssemblyMesh(ModelAssemblyOutput assemblyOutput, int prototypeId, bool validForMeshing)
        {
            throw NotStoodIn();
        }

        public int AttachMesh(string strFileName, int prototypeId, bool validForMeshing)
        {
            throw NotStoodIn();
        }

        public int AttachPartManager(string strPIName, ModelAssemblyOutput assemblyOutput, int prototypeId)
        {
            throw NotStoodIn();
        }

        public void AttachToEngineeringData(List<string> fileNames, bool validateNoPendingResultsInMechanical)
        {
            // The model takes its materials from the files (the Engineering Data cells' materials): they must exist.
            RequireDatabase();
            string missing = fileNames.FirstOrDefault(file => !File.Exists(file));
            if (missing != null)
                throw new FileNotFoundException("The material file does not exist.", missing);
        }

        public int AttachToGeometry(string strPIName, string strFileName, int prototypeId, bool allowMeshing, ModelAssemblyFileOptions modelAssemblyFileOptions, bool fromGeometry, ref bool breakAssoc)
        {
            // The model takes the file's unit and bodies; a first attach gives the geometry and its mesh their ids.
            RequireDatabase();
            GeometryModel attached = new GeometryModel();
            attached.Read(strFileName, strFileName);
            geometry = attached;
            if (prototypeId == -1)
            {
                prototypeId = nextId++;
                meshId = nextId++;
            }
            return prototypeId;
        }

        public void ChangeAnalysisType(int envId, string physicsType, string analysisType)
        {
            throw NotStoodIn();
        }

        public void ChangeEnhancedModelProjectDirectory(string oldWorkingDirectory, string newWorkingDirectory)
        {
            throw NotStoodIn();
        }

        public void ChangeExternalFieldDataFile(int extLoadId, string fileName, string dataIdentifier, string licenseStatsId, string heldLicenseId)
        {
            throw NotStoodIn();
        }

        public void ChangeObjectCaption(int objectId, string newCaption)
        {
            captions[objectId] = newCaption;
        }

        /// <summary>The object shows the id of its cell in the schematic (A2, ...).</summary>
        public bool ChangeObjectCellId(int objectId, string newCellId)
        {
            objectCellIds[objectId] = newCellId;
            return true;
        }

        public bool ChangeParameterValues(int modelId, List<string> paramIDs, List<object> paramValues)
        {
            // The model's published inputs take the values; false (errors) when one is not an input of the model.
            RequireDatabase();
            bool noErrors = true;
            for (int i = 0; i < paramIDs.Count; i++)
            {
                CreateParameterArgs parameter = parameters.FirstOrDefault(p => p.id == paramIDs[i]);
                if (parameter == null || parameter.access != SimulationParameterAccess.eSimulationParameterInput)
                    noErrors = false;
                else
                    parameter.Value = paramValues[i];
            }
            return noErrors;
        }

        public void ChangePhysicsType(int envId, List<string> physicsTypeList)
        {
            throw NotStoodIn();
        }

        public void ChangeSolverType(int envId, string solverType)
        {
            throw NotStoodIn();
        }

        public void CheckIfAcleIsAvailable()
        {
            throw NotStoodIn();
        }

        public void CheckoutDefaultLicense(string licenseCapabilityList, string heldLicenseId, string licenseStatsId)
        {
            // No licence can be had: the checkout gets none, and MechanicalEditorHasLicense stays false.
        }

        public void CleanAddins()
        {
        }

        public void CleanModel(int modelId)
        {
            RequireDatabase();
        }

        public void CleanResults(int solutionId)
        {
            RequireDatabase();
        }

        public void CleanSetup(int envId)
        {
            RequireDatabase();
        }

        public void CleanSetupFilesAndSolutionOnDuplicate(int envId)
        {
            throw NotStoodIn();
        }

        public void CleanSolution(int solutionId)
        {
            RequireDatabase();
        }

        public void CleanupImportedLoads()
        {
            throw NotStoodIn();
        }

        public void ClearProjectScratchDirectory(int envId)
        {
            // The stand-in writes nothing to a scratch directory: there is nothing to clear.
            RequireDatabase();
        }

        public void ClearRemoteJobInformation(int environmentId)
        {
            throw NotStoodIn();
        }

        public void CloseDSDB()
        {
            database = null;
            geometry = null;
            environments.Clear();
            externalData.Clear();
            parameters.Clear();
        }

        public void CloseReaderFiles(int environmentId)
        {
            throw NotStoodIn();
        }

        public ModelAssemblyFileOptions Convert(MeshFileOptions meshFileOptions, ConversionOptions options)
        {
            throw NotStoodIn();
        }

        public int CreateBranch(string analysisType, string physicsType, string solverType, int modelId)
        {
            RequireDatabase();
            int id = nextId++;
            environments[id] = physicsType + "|" + analysisType + "|" + solverType;
            return id;
        }

        public int CreateExternalEnhancedModel(int externalEnhancedModelType)
        {
            throw NotStoodIn();
        }

        public int CreateExternalFieldData(string physics, string analysis, string solver, string dataIdentifier, string sourceDim, int envId, string fileName, string licenseStatsId, string heldLicenseId)
        {
            // The analysis takes an external data load from the file (the file of a load imported into the setup, named as
            // the project registered it; the stand-in reads no load data from it).
            RequireDatabase();
            if (!environments.ContainsKey(envId))
                throw new ArgumentException("The model has no analysis " + envId + ".");
            int id = nextId++;
            externalData[id] = envId + "|" + dataIdentifier + "|" + fileName;
            return id;
        }

        public int CreateMultiphysicsBranch(string analysisType, List<string> physicsType, string solverType, int modelId)
        {
            throw NotStoodIn();
        }

        public void DeleteEnvironment(int envId)
        {
            environments.Remove(envId);
        }

        public void DeleteImportedLoadsById(string bsId, int iEnvId)
        {
            throw NotStoodIn();
        }

        public void DeleteOtherEnvironments(int envIdExceptThis)
        {
            throw NotStoodIn();
        }

        public void DisposeAssemblyOutput(ModelAssemblyOutput assemblyOutput, ModelAssemblyFileOptions assemblyFileOptions)
        {
            // The stand-in assembles nothing, so an assembly leaves nothing to free.
        }

        public void DoSelectiveUpdate()
        {
            throw NotStoodIn();
        }

        public void DownloadResults(int envId, string jobId, string couplingServiceIdentifier, string couplingServiceHost, int couplingServicePort, string couplingLicensingId, string couplingLicensingHost, int couplingLicensingPort)
        {
            throw NotStoodIn();
        }

        public int DuplicateEnvironment(int envId, bool duplicateWithoutResults)
        {
            throw NotStoodIn();
        }

        public void EditSetup(int envId)
        {
            // The window shows the analysis.
            ShowEnvironment(envId);
        }

        private void ShowEnvironment(int envId)
        {
            RequireDatabase();
            if (!environments.ContainsKey(envId))
                throw new ArgumentException("The model has no analysis " + envId + ".");
            windowShown = true;
        }

        public WB2ExportDBResult ExportDB(WB2ExportDBArgs args)
        {
            throw NotStoodIn();
        }

        public void ExportDatabase(string sFilePath, string sModelDirectory, string sProjectDirectory, int EnvIdToKeep, bool bCleanupSetup, bool bCleanupImportedLoads)
        {
            throw NotStoodIn();
        }

        public void ExportGeometryASM(string simFileName)
        {
            // The attached geometry's bodies, written as the modeler stand-in hands geometry on.
            RequireDatabase();
            if (geometry == null)
                throw new InvalidOperationException("No geometry is attached to the model.");
            geometry.Export(simFileName);
        }

        public void ExportJournalASM(string simFileName)
        {
            throw NotStoodIn();
        }

        public void ExportMeshASM(string simFileName)
        {
            // The stand-in meshes nothing: an attached model has no mesh to write.
            RequireDatabase();
            throw new InvalidOperationException("The model has no mesh to export: it has not been meshed.");
        }

        public void ExportTopologyOptimizationModelFiles(int envId, string pmdbFile, string stlFile)
        {
            throw NotStoodIn();
        }

        public void ExtractParameters(int modelId)
        {
            throw NotStoodIn();
        }

        public void ExtractSimulationParameters()
        {
            RequireDatabase();
        }

        public void FilterAnalysis(AnalysisFilteringEventArgs filter)
        {
            filters = filter.Filters;
        }

        public List<CreateParameterArgs> FilterParameterSet(int nEnvId, bool bIncludeModelParameters)
        {
            return new List<CreateParameterArgs>(parameters);
        }

        public void GenerateModelAssemblyOutput(string geometryFile, string meshFile)
        {
            throw NotStoodIn();
        }

        public string GetActiveUnitSystem(int modelId)
        {
            throw NotStoodIn();
        }

        public List<int> GetAllExternalFieldDataIds(int envId)
        {
            throw NotStoodIn();
        }

        public List<FluidSolidInterface> GetAllFluidSolidInterfaceNames(int environmentId)
        {
            RequireDatabase();
            if (!environments.ContainsKey(environmentId))
                throw new InvalidOperationException("The model has no analysis " + environmentId + ".");
            // The stand-in's analyses take no loads, so none has a fluid solid interface.
            return new List<FluidSolidInterface>();
        }

        public List<string> GetAllNamedSelectionNames()
        {
            throw NotStoodIn();
        }

        public bool GetAssemblyMesh()
        {
            throw NotStoodIn();
        }

        public string GetCADUnitSystem(int modelId)
        {
            if (geometry == null)
                throw new InvalidOperationException("No geometry is attached to the model.");
            return geometry.LengthUnit;
        }

        public WB2CellState GetCellState(int wb2cellType, int idSystem)
        {
            RequireDatabase();
            // Nothing is solved in the editor: a setup's analysis waits for its update, the rest is current.
            return environments.ContainsKey(idSystem) ? WB2CellState.UpdateRequired : WB2CellState.UpToDate;
        }

        public double GetEndTime(int environemntID)
        {
            throw NotStoodIn();
        }

        public string GetEnvironmentWorkingDirectory(int objectId)
        {
            throw NotStoodIn();
        }

        public int GetEnvironmentsCount()
        {
            return environments.Count;
        }

        public int GetExternalFieldDataId(int envId, string dataIdentifier)
        {
            throw NotStoodIn();
        }

        public string GetExternalFieldDataIdentifier(int sourceEnvironmentId, int sinkEnvironmentId)
        {
            throw NotStoodIn();
        }

        public int GetFSIDataToTransfer(int environmentID, string solverName)
        {
            throw NotStoodIn();
        }

        public CellUpdateStatus GetLastDownloadResultsStatus()
        {
            throw NotStoodIn();
        }

        public List<int> GetLinkedEnvironmentIds()
        {
            return new List<int>();
        }

        public string GetMeshGenerationErrorString(string EntityType)
        {
            throw NotStoodIn();
        }

        public int GetMeshId(int modelId)
        {
            return meshId;
        }

        public int GetModelId(int prototypeId)
        {
            return ModelId;
        }

        public ObjectState GetObjectState(int objectId)
        {
            throw NotStoodIn();
        }

        public List<string> GetParameterUnits(int modelId, List<string> parameterIDs)
        {
            // The units of the parameters the model published (parameters are published by edits, which need a licence).
            RequireDatabase();
            var units = new List<string>();
            foreach (string id in parameterIDs)
            {
                CreateParameterArgs parameter = parameters.FirstOrDefault(p => p.id == id);
                if (parameter == null)
                    throw new ArgumentException("The model has published no parameter " + id + ".");
                units.Add(parameter.Unit ?? "");
            }
            return units;
        }

        public List<string> GetPrerequisiteFiles(int environmentId)
        {
            throw NotStoodIn();
        }

        public string GetResultFileName(int objectId)
        {
            throw NotStoodIn();
        }

        public int GetResultId(int envId)
        {
            return environments.ContainsKey(envId) ? envId + ResultIdOffset : 0;
        }

        public int GetSimulationParametersCount()
        {
            return parameters.Count;
        }

        public string GetSolverFilesDirectory(int environmentId)
        {
            throw NotStoodIn();
        }

        public string GetUnitSystem(int environmentId)
        {
            RequireDatabase();
            if (!environments.ContainsKey(environmentId))
                throw new InvalidOperationException("The model has no analysis " + environmentId + ".");
            // Nothing changes the units of a database: its analyses keep those it was made with.
            return DatabaseUnitSystem;
        }

        public bool HasCADParameter(int modelId, List<string> paramIDs)
        {
            throw NotStoodIn();
        }

        public bool HasConvergenceObject(int environmentID)
        {
            throw NotStoodIn();
        }

        public bool HasNodeMergePresent()
        {
            throw NotStoodIn();
        }

        public void HideApplicationWindow()
        {
            windowShown = false;
        }

        public void InitializeAddins()
        {
        }

        public void InitializeApplicationEventHandlers()
        {
        }

        public void InterruptProcessing()
        {
            // The editor runs nothing between the add-in's calls (its solves are refused): there is nothing to interrupt.
        }

        public void InterruptSolutionOnEnvironment(int envId)
        {
            throw NotStoodIn();
        }

        public void InvalidateSolution(int answerSetId)
        {
            throw NotStoodIn();
        }

        public bool IsDSDBOpen(string strDSDBFile)
        {
            return !string.IsNullOrEmpty(database) && string.Equals(Path.GetFullPath(database), Path.GetFullPath(strDSDBFile), StringComparison.Ordinal);
        }

        public bool IsMechanicalDatabaseModified()
        {
            return false;
        }

        public bool IsRestartAvailable(int system)
        {
            throw NotStoodIn();
        }

        public void LinkEnvironments(object envId1, object envId2)
        {
            throw NotStoodIn();
        }

        public bool LinkExists(int envId1, int envId2)
        {
            throw NotStoodIn();
        }

        public void LoadPreferences()
        {
        }

        public void LockEditor()
        {
            locks++;
        }

        public bool MechanicalEditorHasLicense()
        {
            return false;
        }

        public bool MeshGenerated(int modelId)
        {
            throw NotStoodIn();
        }

        public void OpenDSDB(string strDSDBFile, string jobName)
        {
            // A database that does not exist yet is a new one: the editor starts it empty.
            database = strDSDBFile;
            environments.Clear();
            externalData.Clear();
            parameters.Clear();
            if (File.Exists(strDSDBFile))
                foreach (string line in File.ReadAllLines(strDSDBFile))
                {
                    string[] parts = line.Split(new[] { ' ' }, 4);
                    if (parts.Length == 2 && parts[0] == "environment")
                        environments[int.Parse(parts[1].Split('=')[0])] = parts[1].Split('=')[1];
                }
            if (environments.Count > 0)
                nextId = environments.Keys.Max() + 1;
        }

        public bool PrepareDatabaseForModelAssembly(string fileName)
        {
            throw NotStoodIn();
        }

        public void ReleaseLicense()
        {
            // The editor holds no licence: nothing to give back.
        }

        public void RemoveExternalEnhancedModel(int externalEnhancedModelType)
        {
            // The stand-in's model never takes an external enhanced model (CreateExternalEnhancedModel is not stood
            // in): there is none to remove.
            RequireDatabase();
        }

        public void RemoveExternalFieldData(int id)
        {
            throw NotStoodIn();
        }

        public void ResetModel(int modelId)
        {
            RequireDatabase();
        }

        public void ResetModelParameters(int modelId)
        {
            throw NotStoodIn();
        }

        public void ResetResults(int solutionId)
        {
            RequireDatabase();
        }

        public void ResetSetup(int envId)
        {
            RequireDatabase();
        }

        public void ResetSolution(int solutionId)
        {
            RequireDatabase();
        }

        public string RunScript(string fileName)
        {
            throw NoLicence("Running a script");
        }

        public void SaveDSDB(string strDSDBFile, string jobName)
        {
            throw NoLicence("Saving the database");
        }

        public void SaveDSDBAs(string simFileName)
        {
            throw NoLicence("Saving the database");
        }

        public void SetAllStateEventsSynchronous(bool eventsSynchronous)
        {
            synchronousEvents = eventsSynchronous;
        }

        public void SetBrowseMode(bool bBrowseMode)
        {
        }

        public void SetDesignAssessmentFile(int environmentId, string FilePath)
        {
            throw NotStoodIn();
        }

        public void SetDesignpointUpdate(int modelId, bool isTrue)
        {
        }

        public void SetGenerateInputFile(int envId, bool bGenerate)
        {
            // The stand-in writes no solver input file (its solves are refused without a licence): nothing to set.
            RequireDatabase();
        }

        public void SetModelDirectory(int modelId, string strDirectory)
        {
            directories[modelId] = strDirectory;
        }

        public void SetParameterVisibility(bool isVisible)
        {
        }

        public void SetProjectDirectory(int envId, string directory)
        {
            directories[envId] = directory;
        }

        public void SetProjectSaved()
        {
        }

        public void SetScratchSolutionDirectory(int modelId, string strDirectory)
        {
            directories[-modelId] = strDirectory;
        }

        public bool SetSystemCaptionInEnvironment(int EnvId, string strSystemCaption)
        {
            captions[EnvId] = strSystemCaption;
            return true;
        }

        public bool SetSystemCaptionInModel(int ModelId, string strSystemCaption)
        {
            captions[ModelId] = strSystemCaption;
            return true;
        }

        public List<LegacyDSDBData> SplitDatabase(string workingDirectory, string filePath, bool useThisAsSource, string persistenceIdForRelinking)
        {
            throw NotStoodIn();
        }

        public void StopProcessing()
        {
            // The editor runs nothing between the add-in's calls (its solves are refused): there is nothing to stop.
        }

        public void StopSolutionOnEnvironment(int envId)
        {
            throw NotStoodIn();
        }

        public void ThrowBusyExceptionIfMechanicalEditorBusy()
        {
        }

        public void UnlinkEnvironments(int environmentId1, int environmentId2)
        {
            throw NotStoodIn();
        }

        public void UnlinkUnderdefinedEnvironments()
        {
            throw NotStoodIn();
        }

        public void UnlockEditor()
        {
            if (locks > 0) locks--;
        }

        public void UpdateAssemblyFilePaths(int modelId, string pmdbPath, string acmoPath)
        {
            throw NotStoodIn();
        }

        public void UpdateCADFilePath(string filename, string plugInName)
        {
            throw NotStoodIn();
        }

        public void UpdateCADParametersFromCAD(int modelId)
        {
            throw NotStoodIn();
        }

        public void UpdateExternalEnhancedModel(int externalEnhancedModelType, List<string> filesToAdd, List<string> allUntouchedFiles, ModelAssemblyFileOptions filesToAddAssemblyOptions)
        {
            throw NotStoodIn();
        }

        public void UpdateGeometryPreferences(GlobalPreferencesUpdateEventArgs globalUpdateEventArgs)
        {
            UpdateGlobalPreferences(globalUpdateEventArgs);
        }

        public void UpdateGeometryUsingSimulationParameters(int modelId, bool bRefreshFromDisk, string geometryFilename)
        {
            throw NotStoodIn();
        }

        public void UpdateGlobalPreferences(GlobalPreferencesUpdateEventArgs globalUpdateEventArgs)
        {
            foreach (KeyValuePair<string, object> preference in globalUpdateEventArgs.Preferences)
                preferences[preference.Key] = preference.Value;
        }

        public CellUpdateStatus UpdateModel(int modelId)
        {
            throw NotStoodIn();
        }

        public CellUpdateStatus UpdateResults(int envId)
        {
            // Results are evaluated from a solve, which the editor cannot run without a licence.
            RequireDatabase();
            return CellUpdateStatus.Failure;
        }

        public CellUpdateStatus UpdateSetup(int envId, string licenseStatsId, string heldLicenseId)
        {
            // Writing the solver's input needs a licence, which the editor does not have.
            RequireDatabase();
            return CellUpdateStatus.Error;
        }

        public void UpdateSetupUsingSimulationParameters(int envId)
        {
            throw NotStoodIn();
        }

        public CellUpdateStatus UpdateSolution(UpdateSolutionInput input, ref UpdateSolutionOutput output)
        {
            output.Messages = "Solving needs a Mechanical licence, which the editor does not have.";
            return CellUpdateStatus.ESS_UPDATE_FAILED;
        }

        public void UserTransaction(bool bEnd)
        {
        }

        public void ValidateMechanicalIsNotCurrentlySolvingAndDoesNotHavePendingResults(int environmentId)
        {
            // Nothing solves in the stand-in, so no solve runs and no results wait to be read.
            RequireDatabase();
        }

        public void VerifyLicensingState(int envId)
        {
        }

        public void ViewGeometry(int modelId)
        {
            RequireDatabase();
            windowShown = true;
        }

        public void ViewResults(int answersetId)
        {
            // The window shows the analysis whose results these are (nothing is solved: they are empty).
            ShowEnvironment(answersetId - ResultIdOffset);
        }

        public void WaitForRemotingInitialization()
        {
            ready.WaitOne();
        }

        public string WriteCdb(int envId, StaticCdbOptions staticCdbOptions)
        {
            throw NotStoodIn();
        }

        public string WriteCdb(int envId, ModalCdbOptions modalCdbOptions)
        {
            throw NotStoodIn();
        }

        public string WriteCdb(int envId, List<StaticCdbOptions> staticCdbOptions)
        {
            throw NotStoodIn();
        }

        public string WriteCdb(int envId, List<ModalCdbOptions> modalCdbOptions)
        {
            throw NotStoodIn();
        }

        public string WriteMELMEDEXInputFile(int envId, string workDirectory, string fileName)
        {
            RequireDatabase();
            throw NoLicence("Writing the solver input file");
        }

        public string WriteMechdat(int envId, List<RBDOptions> rbdOptions)
        {
            throw NotStoodIn();
        }

        public string WriteMeshFile(string workDirectory, string EntityType, string unitSystem, int dsid)
        {
            throw NotStoodIn();
        }

        public void WriteMeshFile2(int envId, string EntityType, string folderPath)
        {
            throw NotStoodIn();
        }

        public void SetAllowBusyAPICall(bool allow)
        {
        }

        public void UpdateDataCellIdSet(Dictionary<string, KeyValuePair<string, string>> containerNameCellIdDictionary)
        {
            foreach (KeyValuePair<string, KeyValuePair<string, string>> cell in containerNameCellIdDictionary)
                cellIds[cell.Key] = cell.Value.Key + "|" + cell.Value.Value;
        }

        public void UpdateModelAssemblyDataCellIds(Dictionary<string, string[]> containerDisplayInfo, int renameType)
        {
        }
    }
}
