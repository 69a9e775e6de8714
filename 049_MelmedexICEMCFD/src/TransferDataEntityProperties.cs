namespace Melmedex.ICEMCFD
{
    using System.CodeDom.Compiler;

    /// <summary>
    /// Properties for Melmedex.Core.TransferDataEntity entity type.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class TransferDataEntityProperties
    {
        /// <summary>
        /// _guids property of TransferDataEntity.
        /// </summary>
        public const string _guids = "_guids";
    }
}
