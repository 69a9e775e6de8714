namespace Melmedex.DesignXplorer.DataModel
{
    using System.CodeDom.Compiler;

    /// <summary>
    /// Container for all EntityProperties constants.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class IUpdatableEntityDataObjectImplEntityProperties
    {
        /// <summary>
        /// The IsUpToDate property constant.
        /// </summary>
        public const string IsUpToDate = "IsUpToDate";
    }


}
