// Missing from the first commit (the EngineeringData command assembly): written from the calls of the chart generators (030, 029, 023).
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>What one chart is made from: the source data, the dependent variable charted, and the data sets or
    /// independent values it is restricted to.</summary>
    public class SourceKey
    {
        public SourceKey(DataReference sourceData, DataReference dependentVariable, bool requiresRegenerationOfData)
        {
            SourceData = sourceData;
            DependentVariable = dependentVariable;
            RequiresRegenerationOfData = requiresRegenerationOfData;
        }

        public SourceKey(DataReference sourceData, bool requiresRegenerationOfData) : this(sourceData, null, requiresRegenerationOfData) { }

        /// <summary>A key restricted to one value of an independent variable (grouped data).</summary>
        public SourceKey(DataReference sourceData, bool requiresRegenerationOfData, Dictionary<DataReference, Quantity> uniqueSet)
            : this(sourceData, null, requiresRegenerationOfData)
        {
            UniqueSet = uniqueSet;
        }

        /// <summary>A key restricted to data sets of the tables.</summary>
        public SourceKey(DataReference sourceData, bool requiresRegenerationOfData, Dictionary<DataReference, DataReferenceSet> dataSet)
            : this(sourceData, null, requiresRegenerationOfData)
        {
            DataSet = dataSet;
        }

        public DataReference SourceData { get; private set; }
        public DataReference DependentVariable { get; private set; }
        public bool RequiresRegenerationOfData { get; private set; }
        public Dictionary<DataReference, Quantity> UniqueSet { get; private set; } = new Dictionary<DataReference, Quantity>();
        public Dictionary<DataReference, DataReferenceSet> DataSet { get; private set; } = new Dictionary<DataReference, DataReferenceSet>();

        public override bool Equals(object obj)
        {
            SourceKey other = obj as SourceKey;
            return other != null && Equals(SourceData, other.SourceData) && Equals(DependentVariable, other.DependentVariable)
                && UniqueSet.Count == other.UniqueSet.Count && UniqueSet.All(u => other.UniqueSet.ContainsKey(u.Key) && Equals(other.UniqueSet[u.Key], u.Value))
                && DataSet.Count == other.DataSet.Count && DataSet.All(d => other.DataSet.ContainsKey(d.Key) && Equals(other.DataSet[d.Key], d.Value));
        }

        public override int GetHashCode()
        {
            return (SourceData == null ? 0 : SourceData.GetHashCode()) ^ (DependentVariable == null ? 0 : DependentVariable.GetHashCode() * 31);
        }

        public override string ToString()
        {
            return SourceData + (DependentVariable == null ? "" : " / " + DependentVariable);
        }
    }
}
