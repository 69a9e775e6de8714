// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI
{
    public static partial class OptionsHelper
    {
        /// <summary>What a beta option's label ends with.</summary>
        public static string BetaLabel { get { return " (Beta)"; } }
    }
}
