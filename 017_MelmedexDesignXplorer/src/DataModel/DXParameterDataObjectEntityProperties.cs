namespace Melmedex.DesignXplorer.DataModel
{
    #region Entity Properties

    /// <summary>
    /// Entity properties of the Entity DXParameter.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static class DXParameterDataObjectEntityProperties
    {
        /// <summary>
        /// ID of the input or output parameter.
        /// </summary>
        public const string ID = "ID";

        /// <summary>
        /// WB2 immutable ID.
        /// </summary>
        public const string IMID = "IMID";

        /// <summary>
        /// Display name shown in the project tree.
        /// </summary>
        public const string ProjectDisplayText = "ProjectDisplayText";

        /// <summary>
        /// Flag to find whether it's an input or output.
        /// </summary>
        public const string Input = "Input";

        /// <summary>
        /// The ID of the parent parameter set.
        /// </summary>
        public const string ParameterSetID = "ParameterSetID";

        /// <summary>
        /// Context the parameters are in.
        /// </summary>
        public const string DXContextName = "DXContextName";

        /// <summary>
        /// Quantity name.
        /// </summary>
        public const string QuantityName = "QuantityName";

        /// <summary>
        /// Unit of these parameters.
        /// </summary>
        public const string Units = "Units";

        /// <summary>
        /// Unit of the data stored.
        /// </summary>
        public const string DataUnits = "DataUnits";
    }

    #endregion
}
