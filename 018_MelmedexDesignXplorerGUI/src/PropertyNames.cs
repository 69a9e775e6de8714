namespace Melmedex.DesignXplorer.GUI
{
    internal static class PropertyNames
    {
        // these string represent the names/identifiers of the corresponding chart
        // property, relative to the ApplicationGroups/SweepCharts/Charts/chart_n/Axes/Axis structure
        // - each one of those string, maps with a 'type' attribute found in the above structure, but
        //   not exactly: they are prefixed to help avoid some confusion with other elements in the model:
        //   e.g. Standard parameter charts also have a 'yaxis' attribute
        public const string XAxisPropertyName = "xaxis";
        /// <summary>
        /// Values are lower case; being prefixed, "yaxis" is not mistaken for other model elements.
        /// </summary>
        public const string YAxisPropertyName = "yaxis";
        public const string ZAxisPropertyName = "zaxis";
        public const string XTopAxisPropertyName = "xtopaxis";
        public const string YRightAxisPropertyName = "yrightaxis";
        public const string SweepAxisPropertyName = "sweepaxis";
        /// <summary>
        /// Unlike the axis names, this one is not lower case, so it must match exactly.
        /// </summary>
        public const string ShowParameterRelationshipsPropertyName = "ShowParameterRelationships";
    }
}
