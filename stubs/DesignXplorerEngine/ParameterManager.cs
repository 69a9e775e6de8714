// Stand-in of the native engine's parameter manager (see Engine.cs): parameter templates (access and bounds),
// parameter sets and their parameters, whose value containers hold an input's value and bounds or an output's value,
// and the parameters' attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using Melmedex.DesignXplorer.ParameterManager;
using static Melmedex.Stubs.DesignXplorerEngine.Engine;

namespace Melmedex.Stubs.DesignXplorerEngine
{
    [Guid("275480e2-6bab-4e40-be1f-bdf101e8ba4a")]
    [Serializable]
    public class ParameterManager : IParameterManagerItf
    {
        /// <summary>The engine's parameter manager is one for the process: each instance made works on the same templates,
        /// sets and parameter count (017 makes one where it saves, resumes or clears them).</summary>
        [Serializable]
        private class Data
        {
            internal readonly ParameterTemplates Templates = new ParameterTemplates();
            internal ParameterSets Sets;
            internal int NextParameter;
        }
        private static Data _data;
        private static Data Shared
        {
            get
            {
                if (_data == null) _data = new Data { Sets = new ParameterSets(new ParameterManager()) };
                return _data;
            }
        }
        internal ParameterTemplates Templates => Shared.Templates;
        internal ParameterSets Sets => Shared.Sets;
        internal int NextParameter { get => Shared.NextParameter; set => Shared.NextParameter = value; }

        public ParameterManager() { }

        public IParameterSetsItf ParameterSets => Sets;
        public IParameterTemplatesItf ParameterTemplates => Templates;
        public IParameterSetItf AllParameters
        {
            get
            {
                ParameterSet all = new ParameterSet(this, "All");
                foreach (ParameterSet s in Sets.Items) all.Items.AddRange(s.Items);
                return all;
            }
        }
        public bool DBIsDirty => throw Unused();
        public string ActiveFileName => throw Unused();
        /// <summary>Whether the manager holds a parameter set.</summary>
        public bool ContainsParameterData => Sets.Count > 0;
        public void Dump(string bsFileName) => throw Unused();
        /// <summary>Writes the templates, sets and parameters (the runtime's binary form).</summary>
        public void Save(string bsFilePath)
        {
            using (FileStream file = File.Create(bsFilePath)) new BinaryFormatter().Serialize(file, Shared);
        }
        /// <summary>The manager's templates, sets and parameters become those of the file.</summary>
        public void Resume(string bsFilePath)
        {
            using (FileStream file = File.OpenRead(bsFilePath)) _data = (Data)new BinaryFormatter().Deserialize(file);
        }
        public IParameterSetItf get_FloatingParameterSet(string bsId) => throw Unused();
        public void DeleteDuplicateParameter(string bsParamId) => throw Unused();
    }

    [Serializable]
    public class ParameterSets : IParameterSetsItf
    {
        private readonly ParameterManager _manager;
        internal readonly List<ParameterSet> Items = new List<ParameterSet>();

        internal ParameterSets(ParameterManager manager) { _manager = manager; }

        public IParameterSetItf this[object vnt0BasedIdxOrId] => Item(Items, vnt0BasedIdxOrId, s => s.ID);
        public int Count => Items.Count;
        public IParameterSetItf AddParameterSet()
        {
            ParameterSet set = new ParameterSet(_manager, "ParameterSet" + (Items.Count + 1));
            Items.Add(set);
            return set;
        }
        public void Remove(object vnt0BasedIdxOrId) => Items.Remove((ParameterSet)this[vnt0BasedIdxOrId]);
        /// <summary>No set is left, nor a parameter: the parameters' count starts again.</summary>
        public void Clear()
        {
            Items.Clear();
            _manager.NextParameter = 0;
        }
        public IParameterSetItf ResumeParameterSetXML(string bsXML, int lEncoding) => throw Unused();
        public IParameterSetItf CreateLegacyParameterSet(string bsCode, string bsId) => throw Unused();
        public string SynchronizeSets(string bsParamSetId, string bsSetXML) => throw Unused();
    }

    [Serializable]
    public class ParameterSet : IParameterSetItf
    {
        private readonly ParameterManager _manager;
        internal readonly List<Parameter> Items = new List<Parameter>();

        internal ParameterSet(ParameterManager manager, string id) { _manager = manager; ID = id; }

        public IParameterItf this[object vnt0BasedIdxOrId] => Item(Items, vnt0BasedIdxOrId, p => p.ID);
        public int Count => Items.Count;
        public string ID { get; }
        public bool Dirty => throw Unused();
        public bool DBIsDirty => throw Unused();
        public IParameterItf AddParameter(string bsTemplateId, ParameterNature pn)
        {
            ParameterTemplate template = (ParameterTemplate)_manager.Templates[bsTemplateId];
            Parameter p = new Parameter("P" + (++_manager.NextParameter), template, pn);
            Items.Add(p);
            return p;
        }
        public void Remove(object vnt0BasedIdxOrId) => Items.Remove((Parameter)this[vnt0BasedIdxOrId]);
        public void Clear() => Items.Clear();
        public IParameterSetItf Union(IParameterSetItf pParamSetIn) => throw Unused();
        public IParameterSetItf Intersect(IParameterSetItf pParamSetIn) => throw Unused();
        public IParameterSetItf Difference(IParameterSetItf pParamSetIn) => throw Unused();
        public IParameterSetItf Complement() => throw Unused();
        public IParameterSetItf Filter(FilterFlags flags, string bsSearchString, bool vbInverse) => throw Unused();
        public IParameterItf get_ItemByExpressionID(string bsVal) => Items.FirstOrDefault(p => p.ExpressionID == bsVal);
        /// <summary>A new set of the manager holding copies of the parameters (their IDs kept).</summary>
        public IParameterSetItf Duplicate()
        {
            ParameterSet copy = (ParameterSet)_manager.Sets.AddParameterSet();
            copy.Items.AddRange(Items.Select(p => p.Copy()));
            return copy;
        }
        public string get_XML(int depth) => throw Unused();
        /// <summary>Inputs first, then outputs, each in the order they were added.</summary>
        public void Reorder()
        {
            List<Parameter> ordered = Items.OrderBy(p => p.Access == ParameterAccess.eInput ? 0 : 1).ToList();
            Items.Clear();
            Items.AddRange(ordered);
        }
        public IParameterItf AddLegacyParameter(string bsCode, string bsId, string bsTemplateId, ParameterNature pn) => throw Unused();
        public IParameterItf DuplicateParameter(IParameterItf pParamItfFrom, IParameterSetItf pParamSetItfTo) => throw Unused();
    }

    [Serializable]
    public class ParameterTemplates : IParameterTemplatesItf
    {
        private readonly List<ParameterTemplate> _items = new List<ParameterTemplate>();

        public IParameterTemplateItf this[object vt0BasedIdxOrId] => Item(_items, vt0BasedIdxOrId, t => t.ID);
        public int Count => _items.Count;
        public IParameterTemplateItf AddTemplate()
        {
            ParameterTemplate t = new ParameterTemplate("T" + (_items.Count + 1));
            _items.Add(t);
            return t;
        }
        public void Clear() => _items.Clear();
        public void Remove(object vt0BasedIdxOrId) => _items.Remove((ParameterTemplate)this[vt0BasedIdxOrId]);
        public IParameterTemplateItf ResumeTemplate(object pUnk) => throw Unused();
        public IParameterTemplateItf ResumeTemplateXML(string bsXMLStr) => throw Unused();
    }

    [Serializable]
    public class ParameterTemplate : IParameterTemplateItf
    {
        internal ParameterTemplate(string id) { ID = id; }

        public double LowerBound { get; set; } = double.NegativeInfinity;
        public double UpperBound { get; set; } = double.PositiveInfinity;
        public ParameterAccess ParameterAccess { get; set; }
        public string ID { get; }
        public string get_XML() => throw Unused();
    }

    [Serializable]
    public class Parameter : IParameterItf
    {
        private Dictionary<string, object> _attributes = new Dictionary<string, object>();
        private readonly ParameterTemplate _template;
        private object _value;

        internal Parameter(string id, ParameterTemplate template, ParameterNature nature)
        {
            ID = id;
            _template = template;
            ChangeNature(nature);
        }

        internal Parameter Copy()
        {
            Parameter p = (Parameter)MemberwiseClone();
            p._attributes = new Dictionary<string, object>();
            foreach (var a in _attributes) p._attributes[a.Key] = a.Value;
            p._value = _value is ICloneable c ? c.Clone() : _value;
            return p;
        }

        /// <summary>An input's continuous value and bounds (from its template), an output's value, a derived output's equation.</summary>
        public object ValueContainer => _value;
        public IParameterTemplateItf Template => _template;
        /// <summary>An input's distribution (uncertainty): none until one is given; one not yet fitted is placed on the
        /// input's range.</summary>
        public IDistributionItf Distribution
        {
            get => _distribution;
            set
            {
                _distribution = value;
                if (value is Distribution d && _value is Continuous c) d.PlaceOn(c.LowerBound, c.UpperBound);
            }
        }
        private IDistributionItf _distribution;
        public ParameterNature Nature { get; private set; }
        public ParameterAccess Access => _template.ParameterAccess;
        public string Expression { get; set; }
        public string ID { get; }
        /// <summary>The parameter's attributes (see Attributes.cs).</summary>
        public IAttributeCollectionItf Attributes => AttributeCollection.Of(_attributes);
        public string Caption { get; set; }
        public bool Dirty { get; set; }
        public string ExpressionID { get; set; }
        public bool Disabled { get; set; }
        /// <summary>Whether a continuous input takes only its levels (manufacturable values).</summary>
        public bool UseLevels { get => _value is Continuous c && c.UseLevels; set => ((Continuous)_value).UseLevels = value; }
        public bool IsDuplicate => false;
        public string DuplicateID => throw Unused();
        /// <summary>The input is certain again: it has no distribution.</summary>
        public void DetachDistribution() => _distribution = null;
        public void ChangeNature(ParameterNature newNature)
        {
            Nature = newNature;
            if (newNature == ParameterNature.eNatureDerived) _value = new DerivedOutput();
            else if (Access == ParameterAccess.eOutput) _value = new ContinuousOutput();
            else if (newNature == ParameterNature.eNatureContinuous || newNature == ParameterNature.eNatureUsability)
                _value = new Continuous { LowerBound = _template.LowerBound, UpperBound = _template.UpperBound, UseLevels = newNature == ParameterNature.eNatureUsability };
            else throw Unused();
        }
        public object GetAttributeValue(string attributeName, string valueTypeName)
        {
            _attributes.TryGetValue(attributeName + "/" + valueTypeName, out object value);
            return value;
        }
        public void AddOrChangeIntegerAttribute(string attributeName, string valueTypeName, int newVal) => _attributes[attributeName + "/" + valueTypeName] = newVal;
        public void AddOrChangeDoubleAttribute(string attributeName, string valueTypeName, double newVal) => _attributes[attributeName + "/" + valueTypeName] = newVal;
        public void AddOrChangeStringAttribute(string attributeName, string valueTypeName, string newVal) => _attributes[attributeName + "/" + valueTypeName] = newVal;
        public bool HasAttribute(string attributeName) => _attributes.Keys.Any(k => k.StartsWith(attributeName + "/"));
        public void RemoveAttribute(string attributeName)
        {
            foreach (string k in _attributes.Keys.Where(k => k.StartsWith(attributeName + "/")).ToList()) _attributes.Remove(k);
        }
    }

    [Serializable]
    public class Continuous : IContinuousItf, ICloneable
    {
        private List<double> _levels = new List<double>();

        public object Clone()
        {
            Continuous c = (Continuous)MemberwiseClone();
            c._levels = new List<double>(_levels);
            return c;
        }

        public double CurrentValue { get; set; }
        public double UpperBound { get; set; }
        public double LowerBound { get; set; }
        public double InitialValue { get; set; }
        public ParameterNature Nature => UseLevels ? ParameterNature.eNatureUsability : ParameterNature.eNatureContinuous;
        public ParameterAccess Access => ParameterAccess.eInput;
        public int CurrentLevelIndex { get; set; }
        public int NumberOfLevels => _levels.Count;
        public int NumberOfSteps { get => throw Unused(); set => throw Unused(); }
        public double StepInterval { get => throw Unused(); set => throw Unused(); }
        public StepDefinition StepDefinition { get => throw Unused(); set => throw Unused(); }
        public bool UseLevels { get; set; }
        public void AddLevel(double dLevel) => _levels.Add(dLevel);
        public void ClearLevels() => _levels.Clear();
        public int get_IndexOfLevel(double dLevel) => _levels.IndexOf(dLevel);
        public double get_LevelByIndex(int lIndex) => _levels[lIndex];
        public void RemoveLevel(int index) => _levels.RemoveAt(index);
    }

    [Serializable]
    public class ContinuousOutput : IContinuousOutputItf, ICloneable
    {
        public object Clone() => MemberwiseClone();
        public double Value { get; set; }
        public ParameterNature Nature => ParameterNature.eNatureContinuous;
        public ParameterAccess Access => ParameterAccess.eOutput;
    }

    [Serializable]
    public class DerivedOutput : IDerivedOutputItf, ICloneable
    {
        public object Clone() => MemberwiseClone();
        public string Equation { get; set; }
        public ParameterNature Nature => ParameterNature.eNatureDerived;
        public ParameterAccess Access => ParameterAccess.eOutput;
        public double Value { get; set; }
    }
}
