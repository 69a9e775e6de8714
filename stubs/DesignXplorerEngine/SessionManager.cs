// Stand-in of the native engine's session manager and contexts (see Engine.cs): a session keeps its contexts by ID and
// the helpers and preferences the host hands it; a context keeps its parameter set, preferences and time stamps.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Melmedex.DesignXplorer.EvaluationManager;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.OptimizationEngine;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.SessionManager;
using Melmedex.DesignXplorer.Utils;
using static Melmedex.Stubs.DesignXplorerEngine.Engine;

namespace Melmedex.Stubs.DesignXplorerEngine
{
    [Guid("fc63eed9-41fe-43e9-8982-bf49059d1895")]
    [Serializable]
    public class SessionMgr : IDXSessionMgr
    {
        private List<DXContext> _contexts = new List<DXContext>();
        /// <summary>The sessions made, whose objects the object manager finds by ID (see ObjectMgr).</summary>
        internal static readonly List<WeakReference> Sessions = new List<WeakReference>();

        public SessionMgr()
        {
            lock (Sessions)
            {
                Sessions.RemoveAll(s => !s.IsAlive);
                Sessions.Add(new WeakReference(this));
            }
        }
        internal IEnumerable<DXContext> Contexts => _contexts;
        /// <summary>The data tables made while the session is in use (see DXDataTable), written and read with it.</summary>
        internal List<DXDataTable> Tables = new List<DXDataTable>();
        /// <summary>The session in use: the last that a context joined and that is not cleared since, else the last made (a
        /// session that another caller made later and dropped is not it).</summary>
        internal static SessionMgr InUse { get { lock (Sessions) return joined.Target as SessionMgr ?? Sessions.Select(s => s.Target as SessionMgr).LastOrDefault(s => s != null); } }
        private static readonly WeakReference joined = new WeakReference(null);
        /// <summary>The last numbers given to a design set and a model of the session's contexts.</summary>
        internal int NextDesignSet, NextMetaModel;

        public int Count => _contexts.Count;
        public IDerivedParameterEvaluatorHelper DerivedParameterEvaluatorHelper { get; set; }
        public IDXSettings Preferences { get; set; }
        /// <summary>The design-set cache as text: an entry a line, its values by parameter ID (018's developer views).</summary>
        public string DumpDesignSetCache => string.Join(Environment.NewLine, _designSetCache.Select((c, i) => "DesignSet " + (i + 1) + ": "
            + string.Join(", ", c.Select(v => v.Key + " = " + Convert.ToString(v.Value, CultureInfo.InvariantCulture)))));
        public int DesignSetCacheCount => _designSetCache.Count;
        public IUnitConverterHelper UnitConverterHelper { get; set; }
        public IDXDesignSetCache DesignSetCache => throw Unused();
        public IDXOptimizerFactory OptimizerFactory { get; set; }
        public IDXSamplingFactory SamplingFactory { get; set; }
        public IParameterRelationshipEvaluatorHelper ParameterRelationshipEvaluatorHelper { get; set; }
        /// <summary>The engine's own objects are made with each context.</summary>
        public void CreateMainObjects() { }
        public IDXContext Item(object Index0BasedOrID) => Engine.Item(_contexts, Index0BasedOrID, c => c.ID);
        public IDXContext Add(string bsID)
        {
            DXContext context = new DXContext(bsID);
            _contexts.Add(context);
            Join(context);
            return context;
        }
        public void Clear()
        {
            _contexts.Clear();
            Tables.Clear();
            lock (Sessions) if (joined.Target == this) joined.Target = null;
        }
        /// <summary>Writes the contexts (their models, settings, fits and design sets), the data tables and the design-set cache in the
        /// runtime's binary form; a parameter set is written as its ID in the parameter manager (saved on its own, see
        /// ParameterManager.Save), its parameters by their set's and their own ID.</summary>
        public void Save(string bsFileName)
        {
            // The engine's objects handed back to it through COM are held as the runtime's wrappers over them: each is held
            // as itself, to be written.
            var seen = new HashSet<object>(ReferenceComparer.Instance);
            foreach (DXContext context in _contexts) Unwrap(context, seen);
            foreach (DXDataTable table in Tables) Unwrap(table, seen);
            using (FileStream file = File.Create(bsFileName))
                Formatter().Serialize(file, new object[] { _contexts, _designSetCache, NextDesignSet, NextMetaModel, Tables });
        }
        /// <summary>The contexts, tables and cache become those of the file, their parameter sets taken from the parameter manager.</summary>
        public void Resume(string bsFileName)
        {
            object[] saved;
            using (FileStream file = File.OpenRead(bsFileName)) saved = (object[])Formatter().Deserialize(file);
            _contexts = (List<DXContext>)saved[0];
            foreach (DXContext context in _contexts)
            {
                context.Preferences = Preferences;
                Join(context);
            }
            NextDesignSet = (int)saved[2];
            NextMetaModel = (int)saved[3];
            Tables = (List<DXDataTable>)saved[4];
            _designSetCache.Clear();
            _designSetCache.AddRange((List<Dictionary<string, object>>)saved[1]);
        }
        /// <summary>The context's design sets and models are numbered in the session.</summary>
        private void Join(DXContext context)
        {
            lock (Sessions) joined.Target = this;
            context.Session = this;
            ((DesignSetMgr)context.DesignSetManager).Session = this;
            ((MetaModelMgr)context.MetaModelManager).Session = this;
        }
        /// <summary>Replaces, in the engine object's fields and in the lists, dictionaries and arrays they hold, each COM
        /// wrapper over an engine object by that object.</summary>
        private static object Unwrap(object value, HashSet<object> seen)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
            if (System.Runtime.Remoting.RemotingServices.IsTransparentProxy(value) || Marshal.IsComObject(value))
            {
                IntPtr unknown = Marshal.GetIUnknownForObject(value);
                object real;
                try { real = Marshal.GetObjectForIUnknown(unknown); }
                finally { Marshal.Release(unknown); }
                if (real == null || System.Runtime.Remoting.RemotingServices.IsTransparentProxy(real) || Marshal.IsComObject(real)) return value;
                value = real;
            }
            if (!seen.Add(value)) return value;
            if (value is Array array)
            {
                for (int i = 0; i < array.Length; i++) array.SetValue(Unwrap(array.GetValue(i), seen), i);
            }
            else if (value is System.Collections.IDictionary dictionary)
            {
                foreach (object key in dictionary.Keys.Cast<object>().ToList()) dictionary[key] = Unwrap(dictionary[key], seen);
            }
            else if (value is System.Collections.IList list && !list.IsFixedSize && !list.IsReadOnly)
            {
                for (int i = 0; i < list.Count; i++) list[i] = Unwrap(list[i], seen);
            }
            else if (value.GetType().Assembly == typeof(SessionMgr).Assembly)
            {
                for (Type type = value.GetType(); type != null; type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!field.IsNotSerialized) field.SetValue(value, Unwrap(field.GetValue(value), seen));
            }
            return value;
        }
        private class ReferenceComparer : IEqualityComparer<object>
        {
            internal static readonly ReferenceComparer Instance = new ReferenceComparer();
            public new bool Equals(object x, object y) => ReferenceEquals(x, y);
            public int GetHashCode(object obj) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
        }
        private static BinaryFormatter Formatter()
        {
            var selector = new SurrogateSelector();
            selector.AddSurrogate(typeof(ParameterSet), new StreamingContext(StreamingContextStates.All), new ParameterReference());
            selector.AddSurrogate(typeof(Parameter), new StreamingContext(StreamingContextStates.All), new ParameterReference());
            return new BinaryFormatter { SurrogateSelector = selector };
        }
        public void Remove(string bsID) => _contexts.RemoveAll(c => c.ID == bsID);
        public void DumpDesignSetCacheToFile(string bsFilename) => File.WriteAllText(bsFilename, DumpDesignSetCache + Environment.NewLine);
        public void ClearDesignSetCache() => _designSetCache.Clear();
        /// <summary>The design-set cache: the values of each solved design set pushed, one entry for the same values of its
        /// inputs (the last pushed).</summary>
        public void Push(IParameterSetItf pParamSet, IDesignSet pDesignSet)
        {
            var inputs = new HashSet<string>();
            for (int i = 0; i < pParamSet.Count; i++) if (pParamSet[i].Access != ParameterAccess.eOutput) inputs.Add(pParamSet[i].ID);
            var values = ((DesignSet)pDesignSet).Values.ToDictionary(v => v.Key, v => v.Value);
            _designSetCache.RemoveAll(c => inputs.All(id => c.ContainsKey(id) && values.ContainsKey(id) && Equals(c[id], values[id])));
            _designSetCache.Add(values);
        }
        private readonly List<Dictionary<string, object>> _designSetCache = new List<Dictionary<string, object>>();
        /// <summary>The cache's entry of the same inputs' values as the design set's, if any.</summary>
        private Dictionary<string, object> Cached(IParameterSetItf pParamSet, IDesignSet pDesignSet)
        {
            var inputs = new List<string>();
            for (int i = 0; i < pParamSet.Count; i++) if (pParamSet[i].Access != ParameterAccess.eOutput) inputs.Add(pParamSet[i].ID);
            return _designSetCache.LastOrDefault(c => inputs.All(id => c.ContainsKey(id) && Equals(c[id], pDesignSet.GetParameterValue(id))));
        }
        /// <summary>A design set of calculated inputs takes the cached values: it is solved.</summary>
        public bool Pull(IParameterSetItf pParamSet, IDesignSet pDesignSet)
        {
            Dictionary<string, object> cached = Cached(pParamSet, pDesignSet);
            if (cached == null) return false;
            foreach (var value in cached) pDesignSet.SetParameterValue(value.Key, value.Value);
            pDesignSet.DirectOutputsSolved = true;
            pDesignSet.DerivedOutputsSolved = true;
            return true;
        }
        public bool CanPull(IParameterSetItf pParamSet, IDesignSet pDesignSet) => Cached(pParamSet, pDesignSet) != null;
        /// <summary>Writes the cache as text: a line per design set, its parameters' "ID=value" separated by tabs.</summary>
        public void SaveDesignSetCache(string bsFilename) =>
            File.WriteAllLines(bsFilename, _designSetCache.Select(c => string.Join("\t", c.Select(v => v.Key + "=" + Convert.ToString(v.Value, CultureInfo.InvariantCulture)))));
        /// <summary>Reads the cache as SaveDesignSetCache writes it (values read back as numbers where they are).</summary>
        public void ResumeDesignSetCache(string bsFilename)
        {
            _designSetCache.Clear();
            foreach (string line in File.ReadAllLines(bsFilename).Where(l => l.Length > 0))
                _designSetCache.Add(line.Split('\t').Select(v => v.Split(new[] { '=' }, 2)).ToDictionary(v => v[0],
                    v => double.TryParse(v[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? (object)d : v[1]));
        }
        /// <summary>Writes the model's context (its parameter set in full, its models, settings, fits and design sets) in the
        /// runtime's binary form, the model its active one, as a database of its own: the context is written under an ID
        /// of its own (the ID its import gives it), the context in the session is not changed.</summary>
        public void Export(string bsFileName, IDXMetaModel pMetaModel)
        {
            var seen = new HashSet<object>(ReferenceComparer.Instance);
            MetaModel model = (MetaModel)Unwrap(pMetaModel, seen);
            var formatter = new BinaryFormatter();
            object[] written;
            using (var copy = new MemoryStream())
            {
                formatter.Serialize(copy, new[] { Unwrap(model.Context, seen), model });
                copy.Position = 0;
                written = (object[])formatter.Deserialize(copy);
            }
            SetID(written[0], Guid.NewGuid().ToString());
            using (FileStream file = File.Create(bsFileName)) formatter.Serialize(file, written);
        }
        /// <summary>Reads a context Export wrote into the session, imported, its active model the exported one; its
        /// parameter set joins the parameter manager's (under an ID of its own where the manager has a set of its ID).</summary>
        public IDXContext Import(string bsFileName)
        {
            object[] written;
            using (FileStream file = File.OpenRead(bsFileName)) written = (object[])new BinaryFormatter().Deserialize(file);
            DXContext context = (DXContext)written[0];
            context.ActiveMetaModel = (IDXMetaModel)written[1];
            context.Preferences = Preferences;
            context.Imported = true;
            List<ParameterSet> sets = new ParameterManager().Sets.Items;
            ParameterSet set = (ParameterSet)context.ParameterSet;
            for (int n = sets.Count + 1; sets.Any(s => s.ID == set.ID); n++) SetID(set, "ParameterSet" + n);
            sets.Add(set);
            _contexts.Add(context);
            Join(context);
            return context;
        }
        /// <summary>Sets the ID an engine object was made with (a context or a parameter set read from a file).</summary>
        private static void SetID(object value, string id) =>
            value.GetType().GetField("<ID>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(value, id);
        /// <summary>The engine's configuration: nothing to load in the stand-in.</summary>
        public void ConfigureDXCore() { }
    }

    [Guid("a300a0c6-d2c8-400d-8745-6e022c831629")]
    [Serializable]
    public class DXContext : IDXContext
    {
        private long _timeStamp;

        public DXContext() { }
        internal DXContext(string id) { ID = id; }

        public string ID { get; }
        public bool IsImported => Imported;
        /// <summary>Whether the context was read from a ROM database (SessionMgr.Import).</summary>
        internal bool Imported;
        public IParameterSetItf ParameterSet { get; set; }
        public IDXMetaModel ActiveMetaModel { get; set; }
        public IDXMetaModelMgr MetaModelManager { get; } = new MetaModelMgr();
        public IDXDesignSetMgr DesignSetManager { get; } = new DesignSetMgr();
        public IDXEvaluationMgr EvaluationManager => _evaluationManager ?? (_evaluationManager = new EvaluationMgr(this));
        [NonSerialized] private EvaluationMgr _evaluationManager;
        /// <summary>The context's repository of simulation data (which 017 hands back when it removes a model's design sets).</summary>
        public ISimulationDataRepository SimulationDataRepository => _repository ?? (_repository = new SimulationDataRepository { ID = ID });
        private SimulationDataRepository _repository;
        public IDXOptimizationEngineMgr OptimizationEngineManager => throw Unused();
        /// <summary>The preferences the host hands the context (of its own values, not written with the session: a resumed
        /// context takes the session's).</summary>
        [field: NonSerialized]
        public IDXSettings Preferences { get; set; }
        [field: NonSerialized]
        public ITimeStampProviderHelper TimeStampProviderHelper { get; set; }
        /// <summary>The session the context was added to (its helpers: the relationship evaluator).</summary>
        [field: NonSerialized]
        internal SessionMgr Session { get; set; }
        public long NextTimeStamp() => ++_timeStamp;
        public long TopTimeStamp() => _timeStamp;
    }

    /// <summary>A context's repository of simulation data, named after its context; the sample sets it keeps (an
    /// optimization's initial samples) are not in the stand-in.</summary>
    [Guid("da0fdf5b-c674-4f2e-80d7-39f8903e558c")]
    [Serializable]
    public class SimulationDataRepository : ISimulationDataRepository
    {
        public string ID { get; internal set; }
        public ISampleSetCollection SamplesCollection => throw Unused();
    }
}

namespace Melmedex.Stubs.DesignXplorerEngine
{
    /// <summary>A session's parameter set or parameter written as a reference to the parameter manager's (by the set's ID
    /// and the parameter's), and read back as that object of the manager.</summary>
    internal class ParameterReference : ISerializationSurrogate
    {
        public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
        {
            info.SetType(typeof(Resolved));
            ParameterSets sets = new ParameterManager().Sets;
            if (obj is ParameterSet set) info.AddValue("Set", set.ID);
            else
            {
                info.AddValue("Set", sets.Items.FirstOrDefault(s => s.Items.Contains((Parameter)obj))?.ID);
                info.AddValue("Parameter", ((Parameter)obj).ID);
            }
        }
        public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector) => obj;

        [Serializable]
        private class Resolved : ISerializable, IObjectReference
        {
            private readonly string _set;
            private readonly string _parameter;

            private Resolved(SerializationInfo info, StreamingContext context)
            {
                _set = info.GetString("Set");
                foreach (SerializationEntry entry in info) if (entry.Name == "Parameter") _parameter = (string)entry.Value;
            }
            public void GetObjectData(SerializationInfo info, StreamingContext context) => throw Unused();
            public object GetRealObject(StreamingContext context)
            {
                List<ParameterSet> sets = new ParameterManager().Sets.Items;
                ParameterSet set = sets.FirstOrDefault(s => s.ID == _set);
                if (_parameter == null) return set;
                return (set ?? sets.FirstOrDefault(s => s.Items.Any(p => p.ID == _parameter)))?.Items.FirstOrDefault(p => p.ID == _parameter);
            }
        }
    }
}
