// Stand-in of the external Meshing editor program: the model of a mesh database (a text file of key=value lines
// and "parameter <id> <name> <value>" lines), opened, queried and closed. No licence can be had, so the editor
// runs read-only: it opens and shows a database and its parameters, and refuses every change it would write
// (meshing, saving, scripts, imports).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Melviren.ModelConverter.RemoteLib;
using Melviren.Meshing.RemoteItf;

namespace Melmedex.MeshingStandIn
{
    public partial class MeshingEditor : MarshalByRefObject, IMeshingHelper
    {
        private const int ModelId = 1, PrototypeId = 2, MeshId = 3;

        private readonly bool batch;
        private readonly ManualResetEvent ready = new ManualResetEvent(false);
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();
        private readonly List<CreateParameterArgs> parameters = new List<CreateParameterArgs>();
        private string database;
        private int locks;
        private bool windowShown;

        public readonly ManualResetEvent Closed = new ManualResetEvent(false);

        public MeshingEditor(bool batch)
        {
            this.batch = batch;
            windowShown = !batch;
        }

        public Dictionary<string, object> Preferences { get; } = new Dictionary<string, object>();
        public Dictionary<int, string> ModelDirectories { get; } = new Dictionary<int, string>();
        public string SystemCaption { get; private set; }
        public bool IsLocked { get { return locks > 0; } }
        public bool IsWindowShown { get { return windowShown; } }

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
            return new InvalidOperationException(what + " needs a Meshing licence, which the editor does not have.");
        }

        private void RequireDatabase()
        {
            if (database == null)
                throw new InvalidOperationException("No Meshing database is open.");
        }

        // Start-up and licensing

        public void WaitForRemotingInitialization() { ready.WaitOne(); }
        public void InitializeApplicationEventHandlers() { }
        public void InitializeAddins() { }
        public void CleanAddins() { }
        public void LoadPreferences() { }
        public void CheckoutDefaultLicense(string licenseCapabilityList) { }
        public void ReleaseLicense() { }
        public bool MechanicalEditorHasLicense() { return false; }
        public bool AllMechanicalEditorObjectsLicensed() { return false; }
        public void VerifyLicensingState(int envId) { }
        public void CheckIfAcleIsAvailable() { }
        public void ThrowBusyExceptionIfMechanicalEditorBusy() { }
        public void SetAllowBusyAPICall(bool allow) { }
        public void SetAllStateEventsSynchronous(bool eventsSynchronous) { }
        public void LockEditor() { Interlocked.Increment(ref locks); }
        public void UnlockEditor() { if (Interlocked.Decrement(ref locks) < 0) Interlocked.Exchange(ref locks, 0); }
        public void StopProcessing() { }
        public void SetProjectSaved() { }

        public void UpdateGlobalPreferences(GlobalPreferencesUpdateEventArgs args)
        {
            foreach (var pair in args.Preferences)
                Preferences[pair.Key] = pair.Value;
        }

        public void UpdateGeometryPreferences(GlobalPreferencesUpdateEventArgs args) { UpdateGlobalPreferences(args); }

        // The window

        public void ActivateWB() { windowShown = true; }
        public void HideApplicationWindow() { windowShown = false; }
        public void ViewGeometry(int modelId) { RequireDatabase(); windowShown = true; }
        public void SetSystemCaptionInModel(int modelId, string systemCaption) { SystemCaption = systemCaption; }
        public void SetParameterVisibility(bool isVisible) { }
        public void SetDesignpointUpdate(int modelId, bool isTrue) { }
        public void FilterAnalysis(AnalysisFilteringEventArgs filter) { }
        public void ChangeObjectCellId(int objectId, string newCellId) { }
        public void UpdateModelAssemblyDataCellIds(Dictionary<string, string[]> containerDisplayInfo, int renameType) { }
        public void SetModelDirectory(int modelId, string directory) { ModelDirectories[modelId] = directory; }
        public void SetScratchSolutionDirectory(int modelId, string directory) { }
        public void UpdateCADFilePath(string filename, string plugInName) { values["geometry"] = filename; }

        // The database

        /// <summary>Opens a database written as key=value and "parameter id name value" lines; a missing file is a new, empty model.</summary>
        public void OpenDSDB(string dsdbFile)
        {
            values.Clear();
            parameters.Clear();
            if (File.Exists(dsdbFile))
            {
                foreach (string line in File.ReadAllLines(dsdbFile).Where(l => l.Trim().Length > 0))
                {
                    if (line.StartsWith("parameter ", StringComparison.Ordinal))
                    {
                        string[] parts = line.Split(new[] { ' ' }, 4);
                        parameters.Add(new CreateParameterArgs { id = parts[1], Name = parts[2], Value = parts.Length > 3 ? parts[3] : "" });
                        continue;
                    }
                    int equals = line.IndexOf('=');
                    if (equals < 0)
                        throw new InvalidDataException("Not a Meshing database line: " + line);
                    values[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                }
            }
            database = dsdbFile;
        }

        public bool IsDSDBOpen(string dsdbFile) { return database != null && string.Equals(Path.GetFullPath(database), Path.GetFullPath(dsdbFile)); }
        public bool IsMechanicalDatabaseModified() { return false; }

        public void CloseDSDB()
        {
            database = null;
            values.Clear();
            parameters.Clear();
        }

        public void SaveDSDB(string dsdbFile) { throw NoLicence("Saving the Meshing database"); }
        public void SaveDSDBAs(string fileName) { throw NoLicence("Saving the Meshing database"); }
        public WB2ExportDBResult ExportDB(WB2ExportDBArgs args) { throw NoLicence("Exporting the Meshing database"); }
        public List<LegacyDSDBData> SplitDatabase(string workingDirectory, string filePath) { throw NoLicence("Importing a legacy database"); }

        public int GetModelId(int prototypeId) { RequireDatabase(); return ModelId; }
        public int GetMeshId(int modelId) { RequireDatabase(); return MeshId; }

        /// <summary>A model with a mesh file is up to date, one with only a geometry needs an update, an empty one is unfulfilled.</summary>
        public WB2CellState GetCellState(int cellType, int idSystem)
        {
            RequireDatabase();
            if (values.ContainsKey("mesh"))
                return WB2CellState.UpToDate;
            return values.ContainsKey("geometry") ? WB2CellState.UpdateRequired : WB2CellState.Unfulfilled;
        }

        public string GetMeshGenerationErrorString(string entityType)
        {
            return values.ContainsKey("mesh") ? string.Empty : "The model has no mesh.";
        }

        public bool GetAssemblyMesh() { return false; }
        public int GetMeshingSolverSetting() { return 0; }

        // Parameters

        public int GetSimulationParametersCount() { return parameters.Count; }

        public List<CreateParameterArgs> FilterParameterSet(int envId, bool includeModelParameters)
        {
            return parameters.ToList();
        }

        public List<string> GetParameterUnits(int modelId, List<string> parameterIDs)
        {
            return parameterIDs.Select(id => string.Empty).ToList();
        }

        public bool HasCADParameter(int modelId, List<string> paramIDs) { return false; }
        public void ExtractParameters(int modelId) { }
        public void ExtractSimulationParameters() { }
        public void ResetModelParameters(int modelId) { }
        public bool ChangeParameterValues(int modelId, List<string> paramIDs, List<object> paramValues) { throw NoLicence("Changing parameters"); }
        public void UpdateCADParametersFromCAD(int modelId) { throw NoLicence("Updating CAD parameters"); }
        public void UpdateGeometryUsingSimulationParameters(int modelId, bool refreshFromDisk, string geometryFilename) { throw NoLicence("Updating the geometry"); }

        // What changes the model: refused without a licence

        public CellUpdateStatus UpdateModel(int modelId) { throw NoLicence("Meshing"); }
        public void CleanModel(int modelId) { throw NoLicence("Clearing the mesh"); }
        public string WriteMeshFile(string workDirectory, string entityType, int dsid) { throw NoLicence("Writing a mesh file"); }
        public string RunScript(string fileName)
        {
            if (!MechanicalEditorHasLicense())
                throw NoLicence("Running a script");
            return RunLicensedScript(File.ReadAllText(fileName));
        }
        public int AttachToGeometry(string piName, string fileName, int prototypeId, bool allowMeshing, ModelAssemblyFileOptions modelAssemblyFileOptions, out bool breakAssoc) { throw NoLicence("Attaching a geometry"); }
        public int AttachMesh(string fileName, int prototypeId) { throw NoLicence("Attaching a mesh"); }
        public bool AssembleDatabases(ModelAssemblyFileOptions modelAssemblyFileOptions, AssemblyOptions assemblyOptions) { throw NoLicence("Assembling meshes"); }
        public ModelAssemblyOutput Assemble(ref ModelAssemblyFileOptions modelAssemblyFileOptions, ref AssemblyOptions assemblyOptions) { throw NoLicence("Assembling meshes"); }
        public bool PrepareDatabaseForModelAssembly(string fileName) { throw NoLicence("Preparing an assembly"); }
        public void GenerateModelAssemblyOutput(string geometryFile, string meshFile) { throw NoLicence("Writing the assembly output"); }
        public void ExportGeometryASM(string fileName) { throw NoLicence("Exporting the geometry"); }
        public void ExportMeshASM(string fileName) { throw NoLicence("Exporting the mesh"); }
        public void ExportJournalASM(string fileName) { throw NoLicence("Exporting the journal"); }
        public void DeleteImportedLoadsById(string bsId, int envId) { throw NoLicence("Deleting imported loads"); }
    }
}
