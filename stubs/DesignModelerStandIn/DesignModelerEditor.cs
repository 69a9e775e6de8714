// Stand-in of the external DesignModeler program: serves IDesignModelerHelper over .NET remoting and calls the
// add-in back through IDesignModelerCallbackHelper. It keeps one model (see GeometryModel), opens, attaches,
// generates, saves and exports it, takes parameter values from the add-in and publishes its own parameters to it,
// and runs JavaScript through Jint (with the IC Engine add-in's ag.m queries and key-grid steps: IcApi). It draws nothing and has no licence logic.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Jint;
using Melviren.DesignModeler.RemoteItf;

namespace Melmedex.DesignModelerStandIn
{
    public class DesignModelerEditor : MarshalByRefObject, IDesignModelerHelper
    {
        private readonly GeometryModel _model = new GeometryModel();
        private readonly ManualResetEvent _ready = new ManualResetEvent(false);
        private readonly Dictionary<string, double> _published = new Dictionary<string, double>();
        private readonly Func<IDesignModelerCallbackHelper> _callbacks;
        private string _modelFile = "";
        private string _plugIn = "";
        private int _needSaving;
        private bool _callbacksAllowed = true;
        private bool _publishParameters;
        private string _parameterFilter = "";

        public readonly ManualResetEvent Closed = new ManualResetEvent(false);
        public readonly Dictionary<string, object> Preferences = new Dictionary<string, object>();
        public string ProjectName, SystemName, SystemId, UniqueSystemName;
        public int AngleUnit;

        public DesignModelerEditor(Func<IDesignModelerCallbackHelper> callbacks)
        {
            _callbacks = callbacks;
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Ready() { _ready.Set(); }

        public void WaitForRemotingInitialization() { _ready.WaitOne(); }

        public void ActivateWB() { }

        public void AllowCallBacks(bool allow) { _callbacksAllowed = allow; }

        public void SetGeometryCellUpdating(bool isGeomCellUpdating) { }

        public void SetGeometryCellRefreshing(bool isGeomCellRefreshing) { }

        public void SetProjectName(string projName) { ProjectName = projName; }

        public void SetUniqueSystemName(string sysName) { UniqueSystemName = sysName; }

        public void SetFrameworkPID(int fwPID) { }

        public void SetProjectSavedStatus(int savedStatus) { }

        public int SetSystemId(string strSystemId) { SystemId = strSystemId; return 0; }

        public int SetSystemName(string strSystemName) { SystemName = strSystemName; return 0; }

        public int SetTemporaryDatabaseFile(string strTempFile) { return 0; }

        /// <summary>Which of the model's parameters go to the add-in: the names that start with one of the filter's prefixes (';' between them), all for an empty filter.</summary>
        public void SetParameterPreferences(bool publishParams, string paramFilter)
        {
            _publishParameters = publishParams;
            _parameterFilter = paramFilter ?? "";
        }

        public void PublishDMParameters()
        {
            string[] prefixes = _parameterFilter.Split(new[] { ';', ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (!_publishParameters || !_callbacksAllowed) return;
            foreach (Parameter p in _model.Parameters.Where(p => prefixes.Length == 0 || prefixes.Any(x => p.Name.StartsWith(x))))
            {
                double published;
                if (!_published.TryGetValue(p.Name, out published))
                    _callbacks().onParameterCreated(p.Name, p.Value, p.UnitType, p.UnitCode, 0);
                else if (published != p.Value)
                    _callbacks().onParameterChanged(p.Name, p.Value, p.UnitType, p.UnitCode, 0);
                _published[p.Name] = p.Value;
            }
        }

        public void UpdateGlobalPreferences(GlobalPreferencesUpdateEventArgs preferences)
        {
            foreach (var p in preferences.BooleanPreferences) Preferences[p.Key.ToString()] = p.Value;
            foreach (var p in preferences.StringPreferences) Preferences[p.Key.ToString()] = p.Value;
            foreach (var p in preferences.ValuePreferences) Preferences[p.Key.ToString()] = p.Value;
            int parametersAs;
            if (preferences.ValuePreferences.TryGetValue(ePrefType.eIMPORT_PARAMETERS_AS, out parametersAs))
                SetParameterPreferences(parametersAs != 0, preferences.StringPreferences.TryGetValue(ePrefType.eIMPORT_PARAMETERS_CHOICE, out string filter) ? filter : "");
        }

        public void UpdateAllWB2ToWB1Preferences(Dictionary<string, object> WB1Prefs)
        {
            foreach (var p in WB1Prefs) Preferences[p.Key] = p.Value;
        }

        public void SetDMUnits(int dmLengthUnit, int dmAngleUnit)
        {
            string unit = GeometryModel.LengthUnits.FirstOrDefault(u => u.Value == dmLengthUnit).Key;
            if (unit != null) _model.LengthUnit = unit;
            AngleUnit = dmAngleUnit;
        }

        /// <summary>Attaches a CAD file: the model takes its bodies and parameters. -1 for a file that can't be read.</summary>
        public int AttachToGeometry(string strFileName, string plugInName, int importAttachOption, bool isTransferredGeom)
        {
            if (!File.Exists(strFileName)) return -1;
            _model.Sources.RemoveAll(s => s.Path == strFileName);
            _model.Sources.Add(new Source { Path = strFileName, PlugIn = plugInName });
            _plugIn = plugInName ?? "";
            return Changed(() => { });
        }

        public int OpenAGDB(string strAGDBFile)
        {
            if (!File.Exists(strAGDBFile)) return 1;
            _model.Clear();
            _published.Clear();
            _model.Read(strAGDBFile, null);
            _model.Generate();
            _modelFile = strAGDBFile;
            _needSaving = (int)ModelState.eModelState_ModelSaved;
            PublishDMParameters();
            return 0;
        }

        /// <summary>Registers the attached files with the add-in.</summary>
        public int RegisterFeatureFiles()
        {
            if (_callbacksAllowed)
                foreach (Source source in _model.Sources) _callbacks().registerDMImportFile(source.Path);
            return 0;
        }

        public void UnRegisterDMImportFiles()
        {
            if (_callbacksAllowed)
                foreach (Source source in _model.Sources) _callbacks().unregisterDMImportFile(source.Path);
        }

        public int RefreshGUI() { return 0; }

        /// <summary>Saves the model file (the current one for an empty name) and tells the add-in.</summary>
        public int DoSave(string strAGDBFile)
        {
            string file = string.IsNullOrEmpty(strAGDBFile) ? _modelFile : strAGDBFile;
            if (string.IsNullOrEmpty(file)) return 1;
            _model.Write(file);
            _modelFile = file;
            _needSaving = (int)ModelState.eModelState_ModelSaved;
            if (_callbacksAllowed) _callbacks().onFileSave(file);
            return 0;
        }

        public int DoSaveAs() { return DoSave(_modelFile); }

        public int ExitDesignModeler()
        {
            Closed.Set();
            return 0;
        }

        public int Generate()
        {
            return Changed(() => { });
        }

        public int Export(string strFileName)
        {
            _model.Export(Full(strFileName));
            return 0;
        }

        public int WritePSTransferFile(string path)
        {
            _model.Export(path);
            return 0;
        }

        /// <summary>Runs a JavaScript file; it sees the model as DM: Parameter(name[, value]), Box(name, a, b, c), Generate(), Save(path), Out(text).</summary>
        public int RunScript(string strFileName, bool useAsMacro)
        {
            strFileName = Full(strFileName);
            if (!File.Exists(strFileName)) return 1;
            var engine = new Engine();
            var output = new List<string>();
            engine.SetValue("DM", new ScriptApi(this, output));
            engine.SetValue("ag", new AgApi { m = new IcApi(this) });
            try
            {
                engine.Execute(File.ReadAllText(strFileName));
            }
            catch (Exception e)
            {
                if (_callbacksAllowed) _callbacks().publishMessage(e.Message, 2);
                return 1;
            }
            foreach (string line in output)
                if (_callbacksAllowed) _callbacks().publishMessage(line, 0);
            return 0;
        }

        public string ImportBGD(Dictionary<string, string> importOptions)
        {
            string file;
            if (importOptions == null || !importOptions.TryGetValue("FilePath", out file) || !File.Exists(file)) return "Nothing to import.";
            return AttachToGeometry(file, "BGD", 0, false) == 0 ? "" : "Not able to import " + file + ".";
        }

        /// <summary>Sets the values of the model's parameters the add-in sends; the assignment fails for a name the model lacks.</summary>
        public int UpdateParameters(Dictionary<string, double> parametersInWB2, int[] unitArray, out bool parameterAssignmentSuccessful, out bool parameterValuesModifiedInDM)
        {
            bool all = true, modified = false;
            foreach (var value in parametersInWB2)
            {
                Parameter parameter = _model.Parameters.FirstOrDefault(p => p.Name == value.Key);
                if (parameter == null) { all = false; continue; }
                if (parameter.Value != value.Value) { parameter.Value = value.Value; modified = true; }
            }
            parameterAssignmentSuccessful = all;
            parameterValuesModifiedInDM = modified;
            return modified ? Changed(() => { }) : 0;
        }

        /// <summary>Reads the attached files again: their parameters' values come back as the CAD files hold them.</summary>
        public int UpdateCADParameters()
        {
            foreach (Source source in _model.Sources.Where(s => File.Exists(s.Path)))
            {
                var cad = new GeometryModel();
                cad.Read(source.Path, source.Path);
                foreach (Parameter p in cad.Parameters)
                {
                    Parameter own = _model.Parameters.FirstOrDefault(x => x.Name == p.Name);
                    if (own != null) own.Value = p.Value;
                }
            }
            return Changed(() => { });
        }

        public List<Dictionary<string, string>> GetTransferDataFeatures()
        {
            return _model.Sources.Select(s => new Dictionary<string, string> { { "Type", "Attach" }, { "Source", s.Path }, { "PlugIn", s.PlugIn ?? "" } }).ToList();
        }

        public string GetPlugInInstance() { return _plugIn; }

        public int GetModelerState() { return (int)ModelingState.eUpToDate; }

        public int FileNew()
        {
            _model.Clear();
            _published.Clear();
            _modelFile = "";
            _needSaving = (int)ModelState.eModelState_ModelSaved;
            return 0;
        }

        public void AgMenuFileNew(bool saveCheck, bool unitPopup) { FileNew(); }

        public int SetNeedSaving(int flag) { _needSaving = flag; return 0; }

        public int GetNeedSaving() { return _needSaving; }

        public int GetProcessId() { return Process.GetCurrentProcess().Id; }

        public void RefreshImportFeature(string filePath, string projectFolder) { Changed(() => { }); }

        public void RefreshAttachFeature(string filePath, string projectFolder, bool useEditorParams)
        {
            if (useEditorParams) Changed(() => { });
            else UpdateCADParameters();
        }

        public void ReplaceImportFeatureSource(string originalSource, string newSource, string projectFolder) { Replace(originalSource, newSource); }

        public void ReplaceAttachFeatureSource(string originalSource, string newSource, string projectFolder) { Replace(originalSource, newSource); }

        public void RepairImportAttachFeatureFileSource(string originalSource, string newSource, bool fileRepaired)
        {
            if (fileRepaired) Replace(originalSource, newSource);
        }

        public int RefreshImportBGDFeatures(Dictionary<string, Dictionary<string, string>> featureList)
        {
            return Changed(() => { });
        }

        public string GetModelFile() { return _modelFile; }

        public bool SetModelPathAndFile(string path, string fileName)
        {
            _modelFile = Path.Combine(path, fileName + (Path.HasExtension(fileName) ? "" : ".agdb"));
            return true;
        }

        public int CreateICEngineTbr() { return 0; }

        public void RefreshICEngineManagerFeature(Dictionary<string, double> inputParameters)
        {
            bool ok, modified;
            UpdateParameters(inputParameters, new int[inputParameters.Count], out ok, out modified);
        }

        /// <summary>A path relative to the directory the workbench runs in (the program is started in its own).</summary>
        private static string Full(string path)
        {
            return Path.IsPathRooted(path) ? path : Path.Combine(Environment.GetEnvironmentVariable("PWD") ?? Directory.GetCurrentDirectory(), path);
        }

        private void Replace(string originalSource, string newSource)
        {
            foreach (Source source in _model.Sources.Where(s => s.Path == originalSource)) source.Path = newSource;
            Changed(() => { });
        }

        /// <summary>Applies a change, builds the model again and marks it as needing a save; 1 where the model can't be built.</summary>
        private int Changed(Action change)
        {
            try
            {
                change();
                _model.Generate();
            }
            catch (Exception e)
            {
                if (_callbacksAllowed) _callbacks().publishMessage(e.Message, 2);
                return 1;
            }
            _needSaving = (int)ModelState.eActionRequired;
            PublishDMParameters();
            return 0;
        }

        /// <summary>What a script sees as ag: its m holds the IC engine queries the IC Engine add-in sends.</summary>
        public class AgApi
        {
            public IcApi m;
        }

        /// <summary>
        /// The IC engine queries: each writes what the model holds to the file the add-in reads back. The model holds
        /// no IC engine decomposition (valves, post planes, injectors, material points), so "all_values" and "forte"
        /// write files without those sections; the named selections are the model's bodies (volumes: solids, surfaces:
        /// sheets), after a first line with their count.
        /// </summary>
        public class IcApi
        {
            private readonly DesignModelerEditor _editor;

            public IcApi(DesignModelerEditor editor) { _editor = editor; }

            public void ICGetSolverData(string kind, string path)
            {
                var lines = new List<string>();
                if (kind.StartsWith("ns_"))
                {
                    List<string> names = _editor._model.Bodies
                        .Where(b => kind == "ns_all" || (kind == "ns_volume") == (b.Kind == "solid"))
                        .Select(b => b.Name).ToList();
                    lines.Add(names.Count.ToString());
                    lines.AddRange(names);
                }
                string folder = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(folder)) Directory.CreateDirectory(folder);
                File.WriteAllLines(path, lines);
            }

            /// <summary>
            /// A step of the key-grid decomposition the add-in runs at a crank angle (ICEDecompGeom): 1 starts it, 3 or 4
            /// splits the topology (several bodies or one), 5, 6 or 7 the chamber (yes, program controlled, no), 2 ends it
            /// and builds the model again. The add-in closes the editor between the steps, so each step is kept in the
            /// model and saved with it; an unknown step is refused.
            /// </summary>
            public void ICKeyGridFunction(int step)
            {
                if (step < 1 || step > 7) throw new ArgumentException("Unknown key-grid function " + step + ".");
                if (step == 1) _editor._model.KeyGrid.Clear();
                _editor._model.KeyGrid.Add(step);
                if (step == 2 && _editor.Changed(() => { }) != 0) return;
                _editor.DoSave("");
            }
        }

        /// <summary>What a script sees as DM.</summary>
        public class ScriptApi
        {
            private readonly DesignModelerEditor _editor;
            private readonly List<string> _output;

            public ScriptApi(DesignModelerEditor editor, List<string> output) { _editor = editor; _output = output; }

            public double Parameter(string name)
            {
                Parameter p = _editor._model.Parameters.FirstOrDefault(x => x.Name == name);
                if (p == null) throw new ArgumentException("No parameter '" + name + "'.");
                return p.Value;
            }

            public void Parameter(string name, double value)
            {
                Parameter p = _editor._model.Parameters.FirstOrDefault(x => x.Name == name);
                if (p == null) _editor._model.Parameters.Add(p = new Parameter { Name = name, Unit = _editor._model.LengthUnit });
                p.Value = value;
            }

            public void Box(string name, string a, string b, string c)
            {
                _editor._model.Bodies.Add(new Body { Name = name, Kind = "solid", Edges = new[] { a, b, c } });
            }

            public int Generate() { return _editor.Generate(); }

            public int Save(string path) { return _editor.DoSave(path); }

            public void Out(object text) { _output.Add(Convert.ToString(text)); }
        }
    }
}
