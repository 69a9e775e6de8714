namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Bits of the filter the parameter-set helper's First, Next and get_FilteredCount take (an int): a parameter
    /// passes when it has every kind bit asked for (input, output) and every state bit asked for. The literal
    /// filters elsewhere in this part (258, 264, 4356, 65794, ...) are made of these bits.
    /// </summary>
    public static class FilterSet
    {
        public const int PARAMS_INPUT = 0x2;
        public const int PARAMS_OUTPUT = 0x4;
        public const int PARAMS_ENABLED = 0x100;
        public const int PARAMS_EDITABLE = 0x200;
    }

    /// <summary>The filters of a design point table: every enabled input and output.</summary>
    public static class IParameterSetHelperFilter
    {
        public const int DesignPoints = FilterSet.PARAMS_ENABLED;
    }

    /// <summary>The filters of the parameters a chart's axes take by default: dpsInputPara the design points' enabled
    /// parameters, inputs then outputs (the correlation scatter walks them for the columns of either axis's parameter,
    /// input or output, and takes the first, an input, as its horizontal axis), dpsOutputPara the enabled outputs.</summary>
    public static class enumParameterType
    {
        public const int dpsInputPara = FilterSet.PARAMS_ENABLED;
        public const int dpsOutputPara = FilterSet.PARAMS_OUTPUT | FilterSet.PARAMS_ENABLED;
    }

    /// <summary>The filter of the enabled inputs a report lists.</summary>
    public static class ParameterType
    {
        public const int ptInput = FilterSet.PARAMS_INPUT | FilterSet.PARAMS_ENABLED;
    }

    /// <summary>The filters of the inputs and the outputs a parametric table lists.</summary>
    public enum enumParametersTypes
    {
        eInParameter = FilterSet.PARAMS_INPUT,
        eOutParameter = FilterSet.PARAMS_OUTPUT
    }

    public static class DesignXplorerSupport
    {
        /// <summary>
        /// The filters of the parameters a job's points carry: an optimization's candidates, original and updated
        /// points carry the enabled inputs and the outputs; the outputs of a response surface, a simulation or
        /// derived from a simulation are its outputs.
        /// </summary>
        public static class DesignXplorerJobAction
        {
            public const int OPTIMIZATIONCANDIDATE = FilterSet.PARAMS_ENABLED;
            public const int OPTIMIZATIONORIGINAL = FilterSet.PARAMS_ENABLED;
            public const int OPTIMIZATIONUPDATE = FilterSet.PARAMS_ENABLED;
            public const int OUTPUT_RESPONSESURFACE = FilterSet.PARAMS_OUTPUT;
            public const int OUTPUT_SIMULATION = FilterSet.PARAMS_OUTPUT;
            public const int OUTPUT_DERIVED_SIMULATION = FilterSet.PARAMS_OUTPUT;
        }
    }

    public partial class DeveloperChartDataObject
    {
        /// <summary>The filters of the parameters the developer chart's axes take: continuous inputs, and outputs.</summary>
        private enum Type
        {
            Continuous = FilterSet.PARAMS_INPUT | FilterSet.PARAMS_ENABLED,
            OutputParameter = FilterSet.PARAMS_OUTPUT | FilterSet.PARAMS_ENABLED
        }
    }
}
