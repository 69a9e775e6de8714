namespace Melmedex.ExternalLoad.Common.DataModel
{
    /// <summary>
    /// A class holds common constants and helper methods for External Load
    /// </summary>
    public static partial class ExternalLoadConstants
    {
        /// <summary>
        /// External Load Magic Key
        /// </summary>
        public const string MagicKey = "Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup";
    }
}
