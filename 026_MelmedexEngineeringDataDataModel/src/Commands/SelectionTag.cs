// Missing from the first commit (the EngineeringData command assembly): written from the calls of the chart generators (030, 029, 023).
using Melmedex.Core.DataModel;

namespace Melmedex.EngineeringData.Commands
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
