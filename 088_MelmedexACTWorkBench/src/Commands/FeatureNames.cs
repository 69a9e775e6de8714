/*
 * Defines string constants that name features, each made of its member name behind an "ACT."
 * prefix.
 */
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;

namespace Melmedex.ACT.WorkBench.Commands
{
    public static class FeatureNames
    {
        /// <summary>
        /// Values are plain literals, so renaming a member leaves its value unchanged.
        /// </summary>
        public const string DesignModeler = "ACT.DesignModeler";
        public const string Mechanical = "ACT.Mechanical";
        public const string AdvancedDebug = "ACT.AdvancedDebug";
        public const string SGRenderer = "ACT.SGRenderer";
    }
}
