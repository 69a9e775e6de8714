namespace Melmedex.DesignXplorer.DataModel
{
    #region Entity Properties

    /// <summary>
    /// Entity properties of the Entity FilteredDataUpdate.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class DesignPointsDataTransferDataObjectEntityProperties
    {
        /// <summary>
        /// Design xplorer model.
        /// </summary>
        public const string Model = "Model";
    }

    #endregion
}
