namespace Melmedex.DesignXplorer.DataModel
{
    #region Entity Properties

    /// <summary>
    /// Entity properties of the Entity CustomDOEPlusSampling.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class CustomDOEPlusSamplingDataObjectEntityProperties
    {
        /// <summary>
        /// The number of sampling in addition of design and response points to be generated for the sampling by the SamplingOnly.
        /// </summary>
        public const string TotalNumSamp = "TotalNumSamp";
    }

    #endregion
}
