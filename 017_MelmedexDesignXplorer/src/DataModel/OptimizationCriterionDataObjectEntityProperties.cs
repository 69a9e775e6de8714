namespace Melmedex.DesignXplorer.DataModel
{
    using System.CodeDom.Compiler;

    /// <summary>
    /// Container for all EntityProperties constants.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class OptimizationCriterionDataObjectEntityProperties
    {
        /// <summary>
        /// The ID property constant.
        /// </summary>
        public const string ID = "ID";
        /// <summary>
        /// The Parameter property constant.
        /// </summary>
        public const string Parameter = "Parameter";
        /// <summary>
        /// The QuantityName property constant.
        /// </summary>
        public const string QuantityName = "QuantityName";
        /// <summary>
        /// The Units property constant.
        /// </summary>
        public const string Units = "Units";
        /// <summary>
        /// The DataUnits property constant.
        /// </summary>
        public const string DataUnits = "DataUnits";
        /// <summary>
        /// The Objective property constant.
        /// </summary>
        public const string Objective = "Objective";
        /// <summary>
        /// The ObjectiveType property constant.
        /// </summary>
        public const string ObjectiveType = "ObjectiveType";
        /// <summary>
        /// The ConstraintType property constant.
        /// </summary>
        public const string ConstraintType = "ConstraintType";
        /// <summary>
        /// The LowerBound property constant.
        /// </summary>
        public const string LowerBound = "LowerBound";
        /// <summary>
        /// The UpperBound property constant.
        /// </summary>
        public const string UpperBound = "UpperBound";
        /// <summary>
        /// The AllowedValues property constant.
        /// </summary>
        public const string AllowedValues = "AllowedValues";
        /// <summary>
        /// The GridInterval property constant.
        /// </summary>
        public const string GridInterval = "GridInterval";
        /// <summary>
        /// The StartingValue property constant.
        /// </summary>
        public const string StartingValue = "StartingValue";
        /// <summary>
        /// The Target property constant.
        /// </summary>
        public const string Target = "Target";
        /// <summary>
        /// The ObjectiveTargetValue property constant.
        /// </summary>
        public const string ObjectiveTargetValue = "ObjectiveTargetValue";
        /// <summary>
        /// The ConstraintFirstValue property constant.
        /// </summary>
        public const string ConstraintFirstValue = "ConstraintFirstValue";
        /// <summary>
        /// The ConstraintSecondValue property constant.
        /// </summary>
        public const string ConstraintSecondValue = "ConstraintSecondValue";
        /// <summary>
        /// The DesiredValue property constant.
        /// </summary>
        public const string DesiredValue = "DesiredValue";
        /// <summary>
        /// The Importance property constant.
        /// </summary>
        public const string Importance = "Importance";
        /// <summary>
        /// The ObjectiveImportance property constant
        /// </summary>
        public const string ObjectiveImportance = "ObjectiveImportance";
        /// <summary>
        /// The ConstraintImportance property constant
        /// </summary>
        public const string ConstraintImportance = "ConstraintImportance";
        /// <summary>
        /// The ConstraintHandling property constant.
        /// </summary>
        public const string ConstraintHandling = "ConstraintHandling";
        /// <summary>
        /// The TradeOff property constant.
        /// </summary>
        public const string TradeOff = "TradeOff";
        /// <summary>
        /// The CreationTimeStamp property constant.
        /// </summary>
        public const string CreationTimeStamp = "CreationTimeStamp";
        /// <summary>
        /// The HistoryChart property constant.
        /// </summary>
        public const string HistoryChart = "HistoryChart";
        /// <summary>
        /// The CustomObjectiveDefinitionList property constant.
        /// </summary>
        public const string CustomObjectiveDefinitionList = "CustomObjectiveDefinitionList";
        /// <summary>
        /// The CustomConstraintDefinitionList property constant.
        /// </summary>
        public const string CustomConstraintDefinitionList = "CustomConstraintDefinitionList";
    }


}
