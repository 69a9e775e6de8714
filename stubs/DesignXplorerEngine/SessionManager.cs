// Stand-in of the native engine's session manager and contexts (see Engine.cs): a session keeps its contexts by ID and
// the helpers and preferences the host hands it; a context keeps its parameter set, preferences and time stamps.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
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
    public class SessionMgr : IDXSessionMgr
    {
        private readonly List<DXContext> _contexts = new List<DXContext>();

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
            DXContext context = new DXContext(bsID) { Session = this };
            _contexts.Add(context);
            return context;
        }
        public void Clear() => _contexts.Clear();
        public void Save(string bsFileName) => throw Unused();
        public void Resume(string bsFileName) => throw Unused();
        public void Remove(string bsID) => _contexts.RemoveAll(c => c.ID == bsID);
        public void DumpDesignSetCacheToFile(string bsFilename) => File.WriteAllText(bsFilename, DumpDesignSetCache + Environment.NewLine);
        public void ClearDesignSetCache() => throw Unused();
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
        public void ResumeDesignSetCache(string bsFilename) => throw Unused();
        public void Export(string bsFileName, IDXMetaModel pMetaModel) => throw Unused();
        public IDXContext Import(string bsFileName) => throw Unused();
        /// <summary>The engine's configuration: nothing to load in the stand-in.</summary>
        public void ConfigureDXCore() { }
    }

    [Guid("a300a0c6-d2c8-400d-8745-6e022c831629")]
    public class DXContext : IDXContext
    {
        private long _timeStamp;

        public DXContext() { }
        internal DXContext(string id) { ID = id; }

        public string ID { get; }
        public bool IsImported => false;
        public IParameterSetItf ParameterSet { get; set; }
        public IDXMetaModel ActiveMetaModel { get; set; }
        public IDXMetaModelMgr MetaModelManager { get; } = new MetaModelMgr();
        public IDXDesignSetMgr DesignSetManager { get; } = new DesignSetMgr();
        public IDXEvaluationMgr EvaluationManager => _evaluationManager ?? (_evaluationManager = new EvaluationMgr(this));
        private EvaluationMgr _evaluationManager;
        /// <summary>The context's repository of simulation data (which 017 hands back when it removes a model's design sets).</summary>
        public ISimulationDataRepository SimulationDataRepository => _repository ?? (_repository = new SimulationDataRepository { ID = ID });
        private SimulationDataRepository _repository;
        public IDXOptimizationEngineMgr OptimizationEngineManager => throw Unused();
        public IDXSettings Preferences { get; set; }
        public ITimeStampProviderHelper TimeStampProviderHelper { get; set; }
        /// <summary>The session the context was added to (its helpers: the relationship evaluator).</summary>
        internal SessionMgr Session { get; set; }
        public long NextTimeStamp() => ++_timeStamp;
        public long TopTimeStamp() => _timeStamp;
    }

    /// <summary>A context's repository of simulation data, named after its context; the sample sets it keeps (an
    /// optimization's initial samples) are not in the stand-in.</summary>
    [Guid("da0fdf5b-c674-4f2e-80d7-39f8903e558c")]
    public class SimulationDataRepository : ISimulationDataRepository
    {
        public string ID { get; internal set; }
        public ISampleSetCollection SamplesCollection => throw Unused();
    }
}
