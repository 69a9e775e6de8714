// Missing from the first commit (the EngineeringData command assembly): written from the calls of the chart generators (030, 029, 023).
// It stands in the namespace Melmedex.EngineeringData: 031 names it from there (DetailModel.RootChildren.cs and DetailModel.PropertyCells.cs import no other).
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Commands;

namespace Melmedex.EngineeringData
{
    /// <summary>What a selected row or cell of the Engineering Data views stands for: the property, its data, and the
    /// source key of its chart.</summary>
    public partial class SelectionTag
    {
        /// <summary>What a tag stands for. The low bits are the extended-selection flags of the detail view: a
        /// definition method (3) and a property data (5) are extended selections, a normal selection is 0 and the
        /// other kinds are multiples of 8, which carry no flag.</summary>
        public enum ESelectionType
        {
            NormalSelection = 0,
            DefinitionMethod = 3,
            PropertyData = 5,
            MaterialProp = 8,
            MaterialPropCurveFit = 16,
            ExpressBaseProperty = 24,
            MaterialPropertyData = 32,
            ActiveVariable = 40,
            AdditionalColumn = 48,
            AdditionalColumnPointLocation = 56,
            AdditionalColumnReferenceTemperature = 64,
            AdditionalRow = 72,
            ColumnTable = 80,
            CurveFit = 88,
            CurveFitPropertyVariable = 96,
            CurveFitTableVariable = 104,
            CurveFitType = 112,
            Data = 120,
            DataCurveFit = 128,
            DataGraphPlot = 136,
            DefaultMaxConstraint = 144,
            Dependent = 152,
            DependentData = 160,
            DependentVariable = 168,
            DirectionalPropertySurrounding = 176,
            EditableActiveVariable = 184,
            EditableVariable = 192,
            FieldVariable = 200,
            FieldVariables = 208,
            FitType = 216,
            FittedIndependentData = 224,
            Frequency = 232,
            HighlightDependent = 240,
            IndependentVariableOffset = 248,
            MATERIAL = 256,
            // The Property view's rows under the names 031's Delete Material Property reads them by: a property row (the
            // property and its first table), a property data row (the property and that table), a data collection row.
            MatProp = PROPERTY,
            MatPropData = PROPERTY_DATA,
            MatPropDatas = PROPERTY_DATA_COLL,
            MatPropQualifier = 288,
            // A property row's suppression is set under this name (the detail model's SetSuppressionCell) and its
            // cells are made under Property: one kind under two names.
            Material = Property,
            MaterialPropertyDataSet = 304,
            Meta = 312,
            MultiSelect = 320,
            NotApplicable = 328,
            Offset = 336,
            Options = 344,
            OptionsVariable = 352,
            OutVariableParameter = 360,
            OverlayData = 368,
            PROPERTY = 376,
            Parameter = 384,
            PropDataGrid = 392,
            Property = 400,
            PropertyCheckboxTitle = 408,
            PropertyDataCollection = 416,
            PropertyDataOne = 424,
            PropertyDataReadOnly = 432,
            PropertyDataTwo = 440,
            PropertyGroup = 448,
            PropertyMethod = 456,
            Qualifier = 464,
            ResponseFunction = 472,
            ResponseFunctionOutVariable = 480,
            Scale = 488,
            SlopeAdjustments = 496,
            SlopeAdjustmentsAdjustedSlopes = 504,
            SlopeAdjustmentsCurrentSlopes = 512,
            SlopeAdjustmentsTemperature = 520,
            SourceData = 528,
            TPVariable = 536,
            Table = 544,
            Tabular = 552,
            TabularDataCell = 560,
            Variable = 568,
            VariableSelection = 576,
            AS_DATASETS = 584,
            AS_REQUESTED = 592,
            CALCULATED_CURVE_FIT_DATA = 600,
            CURVE_FIT = 608,
            CURVE_FIT_ACTIVE_PROP_DATA = 616,
            CURVE_FIT_HOOK_PROP_DATA = 624,
            DATA_DEPENDENT = 632,
            PROPERTY_DATA = 640,
            PROPERTY_DATA_COLL = 648,
            RESPONSE_FUNCTION = 656,
            STANDARD_CURVE_FIT_DATA = 664
        }

        public SelectionTag(DataReference propertyDataReference, DataReference propertyDataDataReference, ESelectionType selectionType)
        {
            PropertyDataReference = propertyDataReference;
            PropertyDataDataReference = propertyDataDataReference;
            SelectionType = selectionType;
        }

        public DataReference PropertyDataReference { get; private set; }
        public DataReference PropertyDataDataReference { get; private set; }
        public ESelectionType SelectionType { get; set; }
        public SourceKey SourceKey { get; set; }
    }
}
