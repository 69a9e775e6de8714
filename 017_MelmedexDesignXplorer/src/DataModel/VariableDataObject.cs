using System.Collections.Generic;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// The values of one variable of a chart, kept in the evaluation container: the charts' curves name it
    /// by its data reference and read its values.
    /// </summary>
    public abstract class VariableDataObject<T> : DataObject
    {
        protected VariableDataObject(string name, DataObjectContainer container) : base(name, container) { }

        /// <summary>The variable's values, in the order of the chart's points.</summary>
        [Spec]
        public IList<T> VariableData { get; set; } = new List<T>();
    }

    /// <summary>A chart variable of real values.</summary>
    [DataEntity("VariableDataObjectDouble")]
    public class VariableDataObjectDouble : VariableDataObject<double>
    {
        public VariableDataObjectDouble(string name, DataObjectContainer container) : base(name, container) { }

        /// <summary>The unit of the values and the quantity they measure, as the parameter they come from has them.</summary>
        [Spec]
        public string Units { get; set; }

        [Spec]
        public string Quantity { get; set; }
    }

    /// <summary>A chart variable of whole numbers (label indices).</summary>
    [DataEntity(VariableDataObjectIntEntityReader.TypeString)]
    public class VariableDataObjectInt : VariableDataObject<int>
    {
        public VariableDataObjectInt(string name, DataObjectContainer container) : base(name, container) { }
    }

    /// <summary>A chart variable of strings (labels).</summary>
    [DataEntity("VariableDataObjectString")]
    public class VariableDataObjectString : VariableDataObject<string>
    {
        public VariableDataObjectString(string name, DataObjectContainer container) : base(name, container) { }
    }
}
