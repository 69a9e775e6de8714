// Stand-in of the external AQWA editor program: its worksheet of one model and its analyses, kept in memory and
// saved to / imported from a plain text .aqdb file of its own; scripts run in a JavaScript engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Jint;
using Melviren.AQWA.RemoteItf;
using SchematicState = Melmedex.ProjectSchematic.State;

namespace Melmedex.AqwaEditorStandIn
{
    public class AqwaEditor : MarshalByRefObject, IAQWAHelper
    {
        /// <summary>One row of the analysis table: the stable hashes of setup, solution and results.</summary>
        private class Analysis
        {
            public string Type, Setup, Solution, Result, Id, CopiedFrom, Dir = "", UpstreamSetup = "", UpstreamSolution = "";
            public bool Solved;

            public bool Has(string hash)
            {
                return hash == Setup || hash == Solution || hash == Result;
            }
        }

        private readonly List<Analysis> _analyses = new List<Analysis>();
        private readonly Dictionary<string, CreateParameterArgs> _parameters = new Dictionary<string, CreateParameterArgs>();
        private readonly ManualResetEvent _ready = new ManualResetEvent(false);
        private IAQWACallbackHelper _callbacks;
        private IAQWAParameterEventHandlers _parameterHandlers;
        private string _modelHash = "", _modelId = "", _root, _name = "", _modelName = "", _loadedFile = "", _geometry = "";
        private bool _meshed, _beta;

        public readonly ManualResetEvent Closed = new ManualResetEvent(false);

        /// <summary>Stops the editor's connection answering the add-in's pings.</summary>
        public Action StopAnswering;

        public void Attach(IAQWACallbackHelper callbacks, IAQWAParameterEventHandlers parameterHandlers)
        {
            _callbacks = callbacks;
            _parameterHandlers = parameterHandlers;
            _ready.Set();
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void WaitForRemotingInitialization()
        {
            _ready.WaitOne();
        }

        public void SetAllowBusyAPICall(bool AllowBusyAPICall) { }

        // Nothing runs in the background, so the editor is never busy.
        public bool WB2getBusyState() { return false; }

        // No licence can be acquired in the stand-in.
        public bool WB2getHasLicense() { return false; }

        public bool WB2getHasPMAS() { return false; }

        /// <summary>0: no geometry, 1: geometry not meshed, 3: meshed.</summary>
        public int WB2getCanSolve()
        {
            return _geometry.Length == 0 ? 0 : _meshed ? 3 : 1;
        }

        public int WB2NewProject()
        {
            _analyses.Clear();
            _parameters.Clear();
            _modelHash = _geometry = _loadedFile = "";
            _root = null;
            _meshed = false;
            return 0;
        }

        public int WB2PutModelHash(string ModelStableHash) { _modelHash = ModelStableHash; return 0; }
        public int WB2PutModelID(string Cellid) { _modelId = Cellid; return 0; }
        public int WB2SetName(string Name) { _name = Name; return 0; }
        public int WB2SetModelName(string strFileName) { _modelName = strFileName; return 0; }
        public int WB2Set(bool BetaFlagOn) { _beta = BetaFlagOn; return 0; }
        public int WB2ReState() { return _modelHash.Length > 0 ? 1 : 0; }
        public int WB2RemoveOrphans() { return 0; }
        public int WB2AddOrphans() { return 0; }
        public int WB2AddTHOrphans() { return 0; }
        public int WB2ReleaseAcle() { return 1; }
        public int activateWB() { return 0; }
        public int SetGeometryImportOptions(bool ImportSolid, bool ImportSurface, bool ImportLine) { return 0; }

        public int WB2PutModelRoot(string strDirName)
        {
            if (_root != null)
                return -1;
            _root = strDirName;
            return 0;
        }

        public int WB2AddAnalysis(string AnalysisType, string SetupStableHash, string SolutionStableHash, string ResultStableHash, string analysisID, string CopiedFromHash)
        {
            _analyses.Add(new Analysis { Type = AnalysisType, Setup = SetupStableHash, Solution = SolutionStableHash, Result = ResultStableHash, Id = analysisID, CopiedFrom = CopiedFromHash ?? "" });
            return 0;
        }

        public int WB2RemoveAnalysis(string Hash)
        {
            return _analyses.RemoveAll(a => a.Has(Hash));
        }

        public bool WB2UpdateHash(string OldHash, string NewHash)
        {
            bool found = false;
            foreach (var a in _analyses)
            {
                if (a.Setup == OldHash) { a.Setup = NewHash; found = true; }
                if (a.Solution == OldHash) { a.Solution = NewHash; found = true; }
                if (a.Result == OldHash) { a.Result = NewHash; found = true; }
            }
            return found;
        }

        /// <summary>An imported analysis carries OldHash in place of its hashes: the setup takes NewHash, the others OldHash+NewHash.</summary>
        public bool WB2UpdateHashForImport(string OldHash, string NewHash)
        {
            var a = _analyses.FirstOrDefault(x => x.Setup == OldHash);
            if (a == null)
                return false;
            a.Setup = NewHash;
            if (a.Solution == OldHash) a.Solution = OldHash + NewHash;
            if (a.Result == OldHash) a.Result = OldHash + NewHash;
            return true;
        }

        public int WB2PutTHUpstreamHash(string SetupHash, string SolutionHash)
        {
            foreach (var a in _analyses.Where(x => x.Setup == SetupHash && x.UpstreamSolution.Length == 0))
                a.UpstreamSolution = SolutionHash ?? "";
            return 0;
        }

        public int WB2SetAnalysisDir(string SetupHash, string Dir)
        {
            foreach (var a in _analyses.Where(x => x.Has(SetupHash)))
                a.Dir = Dir;
            return 0;
        }

        public int WB2SetupID(string Hash, string strID)
        {
            foreach (var a in _analyses.Where(x => x.Has(Hash)))
                a.Id = strID;
            return 0;
        }

        public int AttachToGeometry(string strFileName, string plugInName, string HASH, string outputPmdbFilePath, string outputAcmoFilePath, int Type)
        {
            _geometry = strFileName ?? "";
            _meshed = false;
            return 0;
        }

        public int AlterGeomLoc(string strFileName, bool IsForLiveAssembly)
        {
            _geometry = strFileName ?? "";
            return 0;
        }

        public bool WB2CompareLoadedFile(string strFileName)
        {
            return _loadedFile.Length > 0 && string.Equals(_loadedFile, strFileName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Writes the geometry name beside the model as its exported file, and tells the add-in.</summary>
        public int ExportLoadedGeometry()
        {
            if (_geometry.Length == 0 || _root == null)
                return 1;
            string file = Path.Combine(_root, Path.GetFileName(_geometry) + ".agdb");
            File.WriteAllText(file, _geometry);
            _callbacks.onExportGeometry(file);
            return 0;
        }

        /// <summary>0: mesh made, 2: nothing to mesh.</summary>
        public int GenerateMesh()
        {
            if (_geometry.Length == 0)
                return 2;
            _meshed = true;
            _callbacks.onStateChange((int)SchematicState.UpToDate, 0, _modelHash);
            return 0;
        }

        /// <summary>Solves the analysis the hash belongs to, reporting progress and the new solution and results states.</summary>
        public int Solve(string Hash, bool HydroStaticOnly)
        {
            var a = _analyses.FirstOrDefault(x => x.Has(Hash));
            if (a == null || !_meshed)
            {
                _callbacks.onMessage("Nothing to solve for " + Hash, 3);
                return 1;
            }
            string progressHash;
            _callbacks.onProgress(HydroStaticOnly ? "Hydrostatics" : a.Type, out progressHash);
            _callbacks.onProgression(50, a.Type, "Solving", _modelHash);
            a.Solved = true;
            _callbacks.onProgression(100, a.Type, "Done", _modelHash);
            _callbacks.onStateChange((int)SchematicState.UpToDate, 2, a.Solution);
            _callbacks.onStateChange((int)SchematicState.UpToDate, 3, a.Solution);
            return 0;
        }

        public int WB2UdpateResults(string Hash)
        {
            var a = _analyses.FirstOrDefault(x => x.Has(Hash));
            if (a != null && a.Solved)
                _callbacks.onStateChange((int)SchematicState.UpToDate, 3, a.Solution);
            return 0;
        }

        public List<string> GetParameterUnits(string ModelHash, List<string> paramIDs)
        {
            return paramIDs.Select(id => _parameters.ContainsKey(id) ? _parameters[id].Unit ?? "" : "").ToList();
        }

        public bool ChangeParameterValues(string modelHash, List<string> paramIDs, List<object> paramValues)
        {
            bool all = true;
            for (int i = 0; i < paramIDs.Count; i++)
            {
                CreateParameterArgs p;
                if (_parameters.TryGetValue(paramIDs[i], out p) && p.access == AQWAParameterAccess.eAQWAParameterInput)
                    p.Value = paramValues[i];
                else
                    all = false;
            }
            return all;
        }

        public CreateParameterArgs GetOutPutparam(string wbParamId)
        {
            CreateParameterArgs p;
            _parameters.TryGetValue(wbParamId, out p);
            return p;
        }

        public int UpdateGlobalPreferences(GlobalPreferencesUpdateEventArgs newPreferences)
        {
            return 0;
        }

        /// <summary>Saves the worksheet: one key=value a line, an analysis a line.</summary>
        public int WB2SaveToLoc(string strFileName)
        {
            var lines = new List<string> { "model=" + _modelHash, "geometry=" + _geometry, "meshed=" + _meshed };
            lines.AddRange(_analyses.Select(a => "analysis=" + string.Join("|", a.Type, a.Setup, a.Solution, a.Result, a.Id, a.CopiedFrom, a.Solved)));
            lines.AddRange(_parameters.Values.Select(p => "parameter=" + string.Join("|", p.id, p.Name, p.access, p.Value, p.Unit)));
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(strFileName)));
            File.WriteAllLines(strFileName, lines);
            _loadedFile = strFileName;
            return 0;
        }

        /// <summary>Reads a worksheet saved by WB2SaveToLoc; 1 when the file is missing.</summary>
        public int WB2import(string strFileName, string Cellid)
        {
            if (!File.Exists(strFileName))
                return 1;
            WB2NewProject();
            foreach (string line in File.ReadAllLines(strFileName))
            {
                int eq = line.IndexOf('=');
                if (eq < 0) continue;
                string key = line.Substring(0, eq), value = line.Substring(eq + 1);
                string[] f = value.Split('|');
                if (key == "model") _modelHash = value;
                else if (key == "geometry") _geometry = value;
                else if (key == "meshed") _meshed = bool.Parse(value);
                else if (key == "analysis")
                    _analyses.Add(new Analysis { Type = f[0], Setup = f[1], Solution = f[2], Result = f[3], Id = f[4], CopiedFrom = f[5], Solved = bool.Parse(f[6]) });
                else if (key == "parameter")
                    _parameters[f[0]] = new CreateParameterArgs { id = f[0], Name = f[1], access = (AQWAParameterAccess)Enum.Parse(typeof(AQWAParameterAccess), f[2]), Value = f[3], Unit = f[4] };
            }
            _modelId = Cellid;
            _loadedFile = strFileName;
            return 0;
        }

        /// <summary>Runs a JavaScript file; the script reaches the editor through WBScript. Returns what it wrote.</summary>
        public string SendCommand(string scriptFileName)
        {
            var script = new WBScript(this);
            try
            {
                new Engine().SetValue("WBScript", script).Execute(File.ReadAllText(scriptFileName));
            }
            catch (Exception e)
            {
                // The engine's own exception types are unknown to the caller's process.
                throw new InvalidOperationException("Script failed: " + e.Message);
            }
            return script.Output.ToString();
        }

        public int WB2CloseAQWAWB()
        {
            // Told to close, the editor is gone for the add-in before it replies, though its process ends a moment later.
            StopAnswering();
            Closed.Set();
            return 0;
        }

        /// <summary>The editor's script object: what a user does in the editor, done from a script.</summary>
        public class WBScript
        {
            private readonly AqwaEditor _editor;
            public readonly System.Text.StringBuilder Output = new System.Text.StringBuilder();

            public WBScript(AqwaEditor editor) { _editor = editor; }

            public void Out(object text) { Out(text, false); }

            public void Out(object text, bool show) { Output.AppendLine(Convert.ToString(text)); }

            /// <summary>Defines a parameter of the model and tells the add-in; an output one reports its value as changed too.</summary>
            public void Parameter(string id, string name, double value, string unit, bool output)
            {
                var p = new CreateParameterArgs
                {
                    id = id, Name = name, Value = value, Unit = unit ?? "", QuantityName = "", folderDSId = _editor._modelHash,
                    access = output ? AQWAParameterAccess.eAQWAParameterOutput : AQWAParameterAccess.eAQWAParameterInput,
                    type = AQWAParameterType.eAQWAParameterDouble
                };
                _editor._parameters[id] = p;
                var handlers = _editor._parameterHandlers;
                handlers.OnCreateParameter(null, p);
                if (output)
                    handlers.OnOutputParameterChanged(null, p);
            }

            /// <summary>The user gives a defined parameter a new value (in its unit) and the add-in hears of the change.</summary>
            public void SetParameterValue(string id, double value)
            {
                CreateParameterArgs p;
                if (!_editor._parameters.TryGetValue(id, out p))
                    return;
                p.Value = value;
                if (p.access == AQWAParameterAccess.eAQWAParameterOutput)
                    _editor._parameterHandlers.OnOutputParameterChanged(null, p);
                else
                    _editor._parameterHandlers.OnCADParameterValueChanged(null, p);
            }

            public void RemoveParameter(string id)
            {
                CreateParameterArgs p;
                if (_editor._parameters.TryGetValue(id, out p) && _editor._parameters.Remove(id))
                    _editor._parameterHandlers.OnRemoveParameter(null, p);
            }

            /// <summary>The user's File > Save in the editor: the add-in saves the project.</summary>
            public void Save() { _editor._callbacks.onSaveProject(0); }

            /// <summary>The user closes the editor window.</summary>
            public void Close() { _editor._callbacks.onCloseAqwawb(); }
        }
    }
}
