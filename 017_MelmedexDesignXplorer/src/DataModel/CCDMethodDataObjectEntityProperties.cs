namespace Melmedex.DesignXplorer.DataModel
{
    #region Entity Properties

    /// <summary>
    /// Entity properties of the Entity CCDMethod.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class CCDMethodDataObjectEntityProperties
    {
        /// <summary>
        /// Central composite design type.
        /// </summary>
        public const string CCDType = "CCDType";

        /// <summary>
        /// Central composite design template type.
        /// </summary>
        public const string CCDTemplateType = "CCDTemplateType";
    }

    #endregion
}
