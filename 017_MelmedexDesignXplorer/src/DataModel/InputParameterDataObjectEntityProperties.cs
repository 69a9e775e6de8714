namespace Melmedex.DesignXplorer.DataModel
{
    using System.CodeDom.Compiler;

    /// <summary>
    /// Container for all EntityProperties constants.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class InputParameterDataObjectEntityProperties
    {
        /// <summary>
        /// The Enabled property constant.
        /// </summary>
        public const string Enabled = "Enabled";
        /// <summary>
        /// The AllowUncertainty property constant.
        /// </summary>
        public const string AllowUncertainty = "AllowUncertainty";
        /// <summary>
        /// The IsEditable property constant.
        /// </summary>
        public const string IsEditable = "IsEditable";
        /// <summary>
        /// The CanBeNonContinous property constant.
        /// </summary>
        public const string CanBeNonContinous = "CanBeNonContinous";
        /// <summary>
        /// The Type property constant.
        /// </summary>
        public const string Type = "Type";
        /// <summary>
        /// The Nature property constant.
        /// </summary>
        public const string Nature = "Nature";
        /// <summary>
        /// The LowerBound property constant.
        /// </summary>
        public const string LowerBound = "LowerBound";
        /// <summary>
        /// The UpperBound property constant.
        /// </summary>
        public const string UpperBound = "UpperBound";
        /// <summary>
        /// The ConstantValue property constant.
        /// </summary>
        public const string ConstantValue = "ConstantValue";
        /// <summary>
        /// The CurrentValue property constant.
        /// </summary>
        public const string CurrentValue = "CurrentValue";
        /// <summary>
        /// The UseManufacturableValues property constant.
        /// </summary>
        public const string UseManufacturableValues = "UseManufacturableValues";
        /// <summary>
        /// The NumberOfLevels property constant.
        /// </summary>
        public const string NumberOfLevels = "NumberOfLevels";
        /// <summary>
        /// The DistributionType property constant.
        /// </summary>
        public const string DistributionType = "DistributionType";
        /// <summary>
        /// The DistributionLowerBound property constant.
        /// </summary>
        public const string DistributionLowerBound = "DistributionLowerBound";
        /// <summary>
        /// The DistributionUpperBound property constant.
        /// </summary>
        public const string DistributionUpperBound = "DistributionUpperBound";
        /// <summary>
        /// The DistributionAttribute1 property constant.
        /// </summary>
        public const string Attribute1 = "Attribute1";
        /// <summary>
        /// The DistributionAttribute2 property constant.
        /// </summary>
        public const string Attribute2 = "Attribute2";
        /// <summary>
        /// The Mean property constant.
        /// </summary>
        public const string Mean = "Mean";
        /// <summary>
        /// The StandardDeviation property constant.
        /// </summary>
        public const string StandardDeviation = "StandardDeviation";
        /// <summary>
        /// The Skewness property constant.
        /// </summary>
        public const string Skewness = "Skewness";
        /// <summary>
        /// The Kurtosis property constant.
        /// </summary>
        public const string Kurtosis = "Kurtosis";
        /// <summary>
        /// The DistributionChart property constant.
        /// </summary>
        public const string DistributionChart = "DistributionChart";
        /// <summary>
        /// The DiscreteLevels property constant.
        /// </summary>
        public const string DiscreteLevels = "DiscreteLevels";
        /// <summary>
        /// The DiscreteLevelValues property constant.
        /// </summary>
        public const string DiscreteLevelValues = "DiscreteLevelValues";
        /// <summary>
        /// The DiscreteType property constant.
        /// </summary>
        public const string DiscreteType = "DiscreteType";
        /// <summary>
        /// The ManufacturableValues property constant.
        /// </summary>
        public const string ManufacturableValues = "ManufacturableValues";
        /// <summary>
        /// The CustomDefinitionList property constant.
        /// </summary>
        public const string CustomDefinitionList = "CustomDefinitionList";
    }


}
