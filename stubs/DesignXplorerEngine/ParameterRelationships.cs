// Stand-in of the native engine's parameter relationship set (see Engine.cs): the relationships 017 pushes to an
// optimization model before its run; an optimization without relationships pushes an empty set. A relationship keeps
// what 017 sets on it; the optimization's run keeps to the enabled ones (see Optimization.cs).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Melmedex.DesignXplorer.Utils;
using static Melmedex.Stubs.DesignXplorerEngine.Engine;

namespace Melmedex.Stubs.DesignXplorerEngine
{
    [Guid("533d5ebb-12a2-4026-84a2-44f90e790931")]
    [Serializable]
    public class ParameterRelationshipSet : IParameterRelationshipSet
    {
        private readonly List<IParameterRelationship> _relationships = new List<IParameterRelationship>();

        public int Count => _relationships.Count;
        /// <summary>A new relationship, last of the set.</summary>
        public IParameterRelationship AddParameterRelationship()
        {
            ParameterRelationship relationship = new ParameterRelationship();
            _relationships.Add(relationship);
            return relationship;
        }
        public void Remove(object vnt0BasedIdxOrId) => throw Unused();
        public void Clear() => _relationships.Clear();
        public IParameterRelationship get_Item(object vt_IdOr0BasedIdx) => _relationships[System.Convert.ToInt32(vt_IdOr0BasedIdx)];
        public void Save(object pUnk) => throw Unused();
        public void Resume(object pUnk) => throw Unused();
    }

    /// <summary>A relationship between parameters, as 017 sets it: its model, its expressions (and the IDs they are
    /// known by to the expression evaluator), its type, quantity and curves.</summary>
    [Guid("17d5d6a0-8260-4268-beca-439761e9878c")]
    [Serializable]
    public class ParameterRelationship : IParameterRelationship
    {
        public string ID { get; set; }
        public string ModelID { get; set; }
        public bool Enabled { get; set; }
        public Melmedex.DesignXplorer.API.Common.enumParameterRelationshipType Type { get; set; }
        public string LeftExpression { get; set; }
        public string RightExpression { get; set; }
        public string LeftExpressionID { get; set; }
        public string RightExpressionID { get; set; }
        public bool HasConstantLeftExpression { get; set; }
        public bool HasConstantRightExpression { get; set; }
        public string LeftExpressionCurveID { get; set; }
        public string RightExpressionCurveID { get; set; }
        public string QuantityName { get; set; }
    }

    /// <summary>A sample handed to the relationship evaluator: its inputs' values by their immutable IDs (the names the
    /// relationships' expressions use), the values of the expressions it puts, and its state.</summary>
    internal class RelationshipPoint : Melmedex.DesignXplorer.API.Common.IPoint
    {
        private readonly Dictionary<string, object> _values;

        internal RelationshipPoint(Dictionary<string, object> values) { _values = values; }

        public object get_Value(string parameterId) => _values.TryGetValue(parameterId, out object value) ? value : null;
        public void put_Value(string parameterId, object value) => _values[parameterId] = value;
        public Melmedex.DesignXplorer.API.Common.enumPointState State { get; set; }
    }
}
