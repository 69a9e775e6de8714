// Stand-in of the external FE Modeler editor program: the model of its imported meshes, read from ABAQUS input
// (*NODE / *ELEMENT) and ASCII STL files and kept in memory; scripts run in a JavaScript engine. No licence can be
// had, so the editor runs read-only: it imports and shows meshes, and refuses every change it would write.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Jint;
using Melviren.FEModeler.RemoteItf;

namespace Melmedex.FEModelerStandIn
{
    public class FEModelerEditor : MarshalByRefObject, IFEModelerHelper
    {
        /// <summary>One imported mesh: its file and what was read from it.</summary>
        private class Mesh
        {
            public string File, Reader;
            public int Nodes, Elements;
            public GeometryType Type;
        }

        private readonly List<Mesh> _meshes = new List<Mesh>();
        private readonly List<FEModelerMessage> _messages = new List<FEModelerMessage>();
        private readonly ManualResetEvent _ready = new ManualResetEvent(false);
        // The user interface is locked while the host works (the add-in counts its calls up and down).
        private int _locks;
        // An operation runs in the editor.
        private int _running;
        private string _unitSystem = "";

        public readonly ManualResetEvent Closed = new ManualResetEvent(false);

        public Dictionary<string, object> Preferences { get; } = new Dictionary<string, object>();

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Ready()
        {
            _ready.Set();
        }

        public void WaitForRemotingInitialization()
        {
            _ready.WaitOne();
        }

        /// <summary>An operation (import, script) runs in the editor.</summary>
        public bool IsBusy { get { return _running > 0; } }

        public bool IsLocked { get { return _locks > 0; } }

        // No licence can be acquired in the stand-in.
        public bool IsReadOnlyMode { get { return true; } }

        public string TemporaryDirectory { get; set; }
        public string UserFilesDirectory { get; set; }
        public string LengthUnit { get; set; }
        public string EditorTitle { get; set; }
        public string CellCoordinate { get; set; }

        public void AddOverallBusyCounter() { Interlocked.Increment(ref _locks); }

        public void RemoveOverallBusyCounter() { if (Interlocked.Decrement(ref _locks) < 0) Interlocked.Exchange(ref _locks, 0); }

        public List<FEModelerMessage> GetAllMessages()
        {
            lock (_messages)
            {
                var all = _messages.ToList();
                _messages.Clear();
                return all;
            }
        }

        public List<FEModelerMessage> GetMessages(MessageType type)
        {
            lock (_messages)
            {
                var some = _messages.Where(m => m.Type == type).ToList();
                _messages.RemoveAll(m => m.Type == type);
                return some;
            }
        }

        private Exception Fail(string message)
        {
            lock (_messages) _messages.Add(new FEModelerMessage(MessageType.Error, message));
            return new InvalidOperationException(message);
        }

        private Exception ReadOnly(string operation)
        {
            return Fail(operation + " is not possible: no licence could be retrieved, the editor is read-only");
        }

        /// <summary>Reads the input meshes in order; the model is made of them, in the unit system given.</summary>
        public void Import(string unitSystem, List<InputMeshImportInfo> inputMeshes)
        {
            Interlocked.Increment(ref _running);
            try { ImportMeshes(unitSystem, inputMeshes); }
            finally { Interlocked.Decrement(ref _running); }
        }

        private void ImportMeshes(string unitSystem, List<InputMeshImportInfo> inputMeshes)
        {
            var read = new List<Mesh>();
            foreach (InputMeshImportInfo info in inputMeshes)
            {
                if (!File.Exists(info.FileName))
                    throw Fail("The input file " + info.FileName + " does not exist");
                try
                {
                    if (info.ProgID.StartsWith("FEPlugin_ABAQUS."))
                        read.Add(ReadAbaqus(info.FileName, info.ProgID));
                    else if (info.ProgID.StartsWith("FEPlugin_STL."))
                        read.Add(ReadStl(info.FileName, info.ProgID));
                    else
                        throw new InvalidDataException("The input file " + info.FileName + " is of a format this editor does not read (" + info.ProgID + ")");
                }
                catch (InvalidDataException e)
                {
                    throw Fail(e.Message);
                }
            }
            _meshes.Clear();
            _meshes.AddRange(read);
            _unitSystem = unitSystem;
            RaiseModelChanged();
        }

        private static Mesh ReadAbaqus(string file, string reader)
        {
            var mesh = new Mesh { File = file, Reader = reader, Type = GeometryType.TriangleType };
            string block = "";
            foreach (string raw in File.ReadLines(file))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("**")) continue;
                if (line.StartsWith("*"))
                {
                    block = line.Split(',')[0].ToUpperInvariant();
                    continue;
                }
                if (block == "*NODE") mesh.Nodes++;
                else if (block == "*ELEMENT") mesh.Elements++;
            }
            if (mesh.Nodes == 0)
                throw new InvalidDataException("The ABAQUS input " + file + " has no *NODE data");
            return mesh;
        }

        private static Mesh ReadStl(string file, string reader)
        {
            var mesh = new Mesh { File = file, Reader = reader, Type = GeometryType.TriangleType };
            foreach (string raw in File.ReadLines(file))
            {
                string line = raw.Trim();
                if (line.StartsWith("facet ")) mesh.Elements++;
                else if (line.StartsWith("vertex ")) mesh.Nodes++;
            }
            if (mesh.Elements == 0)
                throw new InvalidDataException("The STL file " + file + " has no facet");
            return mesh;
        }

        /// <summary>Tells the add-in the geometries the model now offers and that it must be updated.</summary>
        private void RaiseModelChanged()
        {
            var assemblies = OnAssembliesModified;
            if (assemblies != null)
            {
                var args = new OnAssembliesModifiedEventArgs();
                foreach (Mesh mesh in _meshes)
                {
                    var geometry = new FEModelerGeometry();
                    geometry["Name"] = Path.GetFileNameWithoutExtension(mesh.File);
                    geometry["Type"] = mesh.Type;
                    args.ActiveAssemblies.Add(geometry);
                }
                assemblies(this, args);
            }
            var changed = OnModelChanged;
            if (changed != null)
                changed(this, new OnModelChangedEventArgs { NeedsUpdate = true });
        }

        /// <summary>Reads a database of the editor: "mesh &lt;reader&gt; &lt;file&gt;" lines, read again from their files.</summary>
        public void OpenFile(string fileName)
        {
            if (!File.Exists(fileName))
                throw Fail("The FE Modeler database " + fileName + " does not exist");
            var infos = File.ReadLines(fileName).Where(l => l.StartsWith("mesh ")).Select(l => l.Split(new[] { ' ' }, 3))
                .Select(p => new InputMeshImportInfo { ProgID = p[1], FileName = p[2] }).ToList();
            string unit = File.ReadLines(fileName).Where(l => l.StartsWith("unit-system ")).Select(l => l.Substring(12)).FirstOrDefault() ?? "";
            Import(unit, infos);
        }

        /// <summary>Runs a JavaScript file with FEModeler.Meshes(), .Nodes(), .Elements() and .Message(text).</summary>
        public void RunScript(string fileName)
        {
            if (!File.Exists(fileName))
                throw Fail("The script " + fileName + " does not exist");
            var engine = new Engine();
            engine.SetValue("FEModeler", new ScriptApi(this));
            Interlocked.Increment(ref _running);
            try
            {
                engine.Execute(File.ReadAllText(fileName));
            }
            catch (Exception e) when (!(e is InvalidOperationException))
            {
                throw Fail("The script failed: " + e.Message);
            }
            finally
            {
                Interlocked.Decrement(ref _running);
            }
        }

        public class ScriptApi
        {
            private readonly FEModelerEditor _editor;

            public ScriptApi(FEModelerEditor editor) { _editor = editor; }

            public int Meshes() { return _editor._meshes.Count; }
            public int Nodes() { return _editor._meshes.Sum(m => m.Nodes); }
            public int Elements() { return _editor._meshes.Sum(m => m.Elements); }
            public string UnitSystem() { return _editor._unitSystem; }

            public void Message(string text)
            {
                lock (_editor._messages) _editor._messages.Add(new FEModelerMessage(MessageType.Info, text));
                var publish = _editor.OnMessageToPublish;
                if (publish != null) publish(_editor, EventArgs.Empty);
            }
        }

        public void UpdateAll() { throw ReadOnly("Updating the model"); }
        public void UpdateParameters(Dictionary<string, double> parameters) { throw ReadOnly("Changing parameters"); }
        public void UpdateParameterizedConfigurations() { throw ReadOnly("Updating the configurations"); }
        public void WriteParasolidFile(string fileName) { throw ReadOnly("Writing the geometry"); }
        public void WriteFEModelerFile(string fileName) { throw ReadOnly("Writing the database"); }
        public void WriteMelmedexInputFile(string fileName) { throw ReadOnly("Writing the solver input"); }
        public void WriteACMOFile(string fileName) { throw ReadOnly("Writing the composites"); }
        public void SaveResources(string fileName) { throw ReadOnly("Writing the materials"); }
        public void SaveAs(string fileName) { throw ReadOnly("Saving the database"); }
        public void AddLegacyParameters(List<ParameshParameter> parameters) { throw ReadOnly("Adding parameters"); }
        public LegacyFEDBData ImportLegacyDatabase(string workingDirectory, string fileName, string kind) { throw ReadOnly("Importing a legacy database"); }

        // The editor has no window of its own here.
        public void BringFEToFront() { }

        public void UpdateGlobalPreferences(GlobalPreferencesUpdateEventArgs args)
        {
            foreach (KeyValuePair<string, object> preference in args.Preferences)
                Preferences[preference.Key] = preference.Value;
        }

        /// <summary>Closes the editor; a read-only editor has nothing it could save.</summary>
        public void Exit(bool save)
        {
            Closed.Set();
        }

        public event Action<object, OnAssembliesModifiedEventArgs> OnAssembliesModified;
        public event Action<object, EventArgs> OnMessageToPublish;
        public event Action<object, EventArgs> OnModified;
        public event Action<object, OnModelChangedEventArgs> OnModelChanged;
        public event Action<object, OnParameterCreatedEventArgs> OnParameterCreated;
        public event Action<object, OnParameterDeletedEventArgs> OnParameterDeleted;
        public event Action<object, OnRequestACLEReleaseEventArgs> OnRequestACLELicense;
        public event Action<object, EventArgs> OnSaveProject;
        public event Action<object, EventArgs> OnTargetConfigurationCreated;
        public event Action<object, OnTemporaryFEDBSaveEventArgs> OnTemporaryFEDBSave;
    }
}
