// Missing from the first commit (the EngineeringData command assembly): written from the calls of the chart generators (030, 029, 023).
// It stands in the namespace Melmedex.EngineeringData: 031 names it from there (DetailModel.6.cs and .8.cs import no other).
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Commands;

namespace Melmedex.EngineeringData
{
    /// <summary>What a selected row or cell of the Engineering Data views stands for: the property, its data, and the
    /// source key of its chart.</summary>
    public class SelectionTag
    {
        public enum ESelectionType { MaterialProp, MaterialPropCurveFit, ExpressBaseProperty, MaterialPropertyData }

        public SelectionTag(DataReference propertyDataReference, DataReference propertyDataDataReference, ESelectionType selectionType)
        {
            PropertyDataReference = propertyDataReference;
            PropertyDataDataReference = propertyDataDataReference;
            SelectionType = selectionType;
        }

        public DataReference PropertyDataReference { get; private set; }
        public DataReference PropertyDataDataReference { get; private set; }
        public ESelectionType SelectionType { get; private set; }
        public SourceKey SourceKey { get; set; }
    }
}
