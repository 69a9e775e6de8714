// Stand-in of the native engine's design sets (see Engine.cs): a context keeps its design points, each of a model and
// a group (DOE, response surface, custom, ...), with its parameter values, results state and tags.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Utils;
using Melviren.ComponentSystem;
using static Melmedex.Stubs.DesignXplorerEngine.Engine;

namespace Melmedex.Stubs.DesignXplorerEngine
{
    [Serializable]
    public class DesignSetMgr : IDXDesignSetMgr
    {
        private readonly List<DesignSet> _sets = new List<DesignSet>();
        private int _next;
        /// <summary>The session of the context (its design sets are numbered across the session's contexts).</summary>
        [NonSerialized] internal SessionMgr Session;

        internal IEnumerable<DesignSet> All => _sets;
        /// <summary>The groups of design points: all but the soft one, a response surface's response points.</summary>
        internal const uint DesignPointGroups = 0xFF & ~(uint)enumDesignGroupType.eDGTSoft;

        internal IEnumerable<DesignSet> Of(IDXMetaModel metaModel, uint typeMask) =>
            _sets.Where(s => s.MetaModelID == metaModel.ID && !s.IsRemoved && ((uint)s.DesignGroupType & typeMask) != 0);

        public object get_DesignSets(IDXMetaModel metaModel, object parameterSet, uint typeMask)
        {
            VariantColl list = new VariantColl();
            foreach (DesignSet set in Of(metaModel, typeMask)) list.Add(set);
            return list;
        }

        public IDesignSet InsertDesignSet(IParameterSetItf parameterSet, enumDesignGroupType groupType, IDXMetaModel metaModel) =>
            InsertDesignSet(parameterSet, groupType, metaModel, true);

        public IDesignSet InsertDesignSet(IParameterSetItf parameterSet, enumDesignGroupType groupType, IDXMetaModel metaModel, bool notify)
        {
            // Its ID ("DS" and its number in the session) is one of no other set of the session's contexts (the object
            // manager finds it by ID); its name is that number (017 reads a point's name as an integer).
            int number = Session != null ? ++Session.NextDesignSet : ++_next;
            DesignSet set = new DesignSet("DS" + number, metaModel.ID, groupType, parameterSet) { Name = number.ToString(System.Globalization.CultureInfo.InvariantCulture) };
            _sets.Add(set);
            return set;
        }

        /// <summary>The model's points of the kinds in the mask (017's enumDesignSetType: its refinement points, the manual
        /// group, or those of its design of experiments, the other groups) that are not solved, and how many of those were
        /// edited. Response points (the soft group) are no design points; a response surface's verification points (its
        /// hard group) are its own, as its refinement points are (its update calculates both).</summary>
        public void GetUnSolvedDesignPointsCount(IDXMetaModel metaModel, int typeMask, bool cleanDataForUnusableValuesAlso, out int unsolvedCount, out int editedCount)
        {
            const int refinements = (int)enumDesignSetType.eDesignsFromRefinements;
            uint own = (uint)enumDesignGroupType.eDGTCustom
                | (metaModel.Nature == enumMetaModelNature.eNatureFitting ? (uint)enumDesignGroupType.eDGTHard : 0);
            uint groups = ((typeMask & refinements) != 0 ? own : 0)
                | ((typeMask & ~refinements) != 0 ? DesignPointGroups & ~(uint)enumDesignGroupType.eDGTCustom : 0);
            List<DesignSet> unsolved = Of(metaModel, groups).Where(s => !s.IsSolved).ToList();
            unsolvedCount = unsolved.Count;
            editedCount = unsolved.Count(s => s.Edited);
        }

        public void Validate(IDXMetaModel metaModel, int level) => throw Unused();

        public void Remove(object simulationDataRepository, IDXMetaModel metaModel) => _sets.RemoveAll(s => s.MetaModelID == metaModel.ID);

        public void RemoveDesignSet(object simulationDataRepository, IDesignSet designSet) => _sets.Remove((DesignSet)designSet);
    }

    [Serializable]
    public class DesignSet : IDesignSet
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        private readonly Dictionary<string, object> _tags = new Dictionary<string, object>();
        private readonly IParameterSetItf _parameterSet;
        private readonly HashSet<string> _current;

        internal DesignSet(string id, string metaModelId, enumDesignGroupType groupType, IParameterSetItf parameterSet)
        {
            ID = id;
            MetaModelID = metaModelId;
            DesignGroupType = groupType;
            _parameterSet = parameterSet;
            // A new point is at its inputs' current values (017 reads a new custom candidate's inputs from it).
            for (int i = 0; i < parameterSet.Count; i++)
                if (parameterSet[i].ValueContainer is IContinuousItf input) _values[parameterSet[i].ID] = input.CurrentValue;
            _current = new HashSet<string>(_values.Keys);
        }

        public string ID { get; }
        public string Name { get; set; }
        public string Caption { get; set; }
        public string Comments { get; set; }
        public string MetaModelID { get; }
        public enumDesignGroupType DesignGroupType { get; set; }
        public double UpdateOrder { get; set; }
        public long TimeStamp { get; set; }
        /// <summary>The inputs of its parameter set.</summary>
        public int InputCount => Enumerable.Range(0, _parameterSet.Count).Count(i => _parameterSet[i].Access != ParameterAccess.eOutput);
        /// <summary>The derived outputs of its parameter set.</summary>
        public int DerivedCount => Enumerable.Range(0, _parameterSet.Count).Count(i => _parameterSet[i].Nature == ParameterNature.eNatureDerived);
        /// <summary>Solved once its direct and derived outputs are (a set of no derived output, once its direct outputs are:
        /// 017's import of a point with its outputs sets only those).</summary>
        public bool IsSolved => DirectOutputsSolved && (DerivedOutputsSolved || DerivedCount == 0);
        public bool IsRemoved { get; set; }
        public bool Failed { get; set; }
        public string FailureMessage { get; set; }
        /// <summary>Solved, the point has no edit left to take into account (its outputs are those of its values).</summary>
        public bool DirectOutputsSolved { get => _directOutputsSolved; set { _directOutputsSolved = value; Edited &= !value; } }
        private bool _directOutputsSolved;
        public bool DerivedOutputsSolved { get; set; }
        public bool DerivedOutputsFailed { get; set; }
        /// <summary>Outputs made calculated again are to be calculated (the values typed into them are not).</summary>
        public bool OutputValuesEditable { get => _outputValuesEditable; set { if (_outputValuesEditable && !value) DirectOutputsSolved = false; _outputValuesEditable = value; } }
        private bool _outputValuesEditable;
        /// <summary>Whether each output of its parameter set has a value (a point whose outputs are typed in, or imported).</summary>
        public bool AllEditableOutputValuesSet => Enumerable.Range(0, _parameterSet.Count).Select(i => _parameterSet[i])
            .Where(p => p.Access == ParameterAccess.eOutput).All(p => GetParameterValue(p.ID) != null);
        public bool PulledFromCache => false;
        public object GetParameterValue(string parameterId)
        {
            _values.TryGetValue(parameterId, out object value);
            return value;
        }
        /// <summary>A value set after the point was made is an edit (not the first one given an input at its current value).</summary>
        public void SetParameterValue(string parameterId, object value)
        {
            Edited |= !_current.Remove(parameterId) && _values.ContainsKey(parameterId);
            _values[parameterId] = value;
        }
        internal bool Edited { get; private set; }
        internal IReadOnlyDictionary<string, object> Values => _values;
        public bool IsContained(IParameterSetItf parameterSet) => parameterSet == _parameterSet;
        public bool HasTag(string tag) => _tags.ContainsKey(tag);
        public object GetTag(string tag)
        {
            _tags.TryGetValue(tag, out object value);
            return value;
        }
        public void AddTag(string tag, object value) => _tags[tag] = value;
        public void RemoveTag(string tag) => _tags.Remove(tag);
    }
}
