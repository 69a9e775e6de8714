using System;
using Melmedex.Core.Commands;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// The general rules of which analysis may take the solution of which other analysis as its input.
    /// A system type is its physics, analysis and solver types joined ("StructuralModalMELMEDEX"). The
    /// special cases (one modal solution upstream of a transient, no chained steady states, ...) are the
    /// caller's; these are the pairings that are allowed at all.
    /// </summary>
    internal class InputTypeRules
    {
        private static readonly InputTypeRules instance = new InputTypeRules();

        /// <summary>
        /// Source and target (physics and analysis) that may be chained by a solution transfer.
        /// </summary>
        private static readonly string[,] allowedPairs =
        {
            { "StructuralStatic", "StructuralModal" },
            { "StructuralStatic", "StructuralBuckling" },
            { "StructuralModal", "StructuralTransient" },
            { "StructuralModal", "StructuralHarmonic" },
            { "StructuralModal", "StructuralResponseSpectrum" },
            { "StructuralModal", "StructuralRandomVibration" },
            { "ThermalSteadyState", "ThermalTransient" },
            { "ThermalTransient", "ThermalTransient" },
            { "ThermalSteadyState", "StructuralStatic" },
            { "ThermalSteadyState", "StructuralTransient" },
            { "ThermalTransient", "StructuralStatic" },
            { "ThermalTransient", "StructuralTransient" },
        };

        /// <summary>
        /// The shared rule set.
        /// </summary>
        internal static InputTypeRules Instance()
        {
            return instance;
        }

        /// <summary>
        /// Whether the target system type may use the source system type's data. A piggy-back transfer
        /// (the solution's internal data, a burn-down update) carries no analysis data of its own and is
        /// always allowed; otherwise the pair must be one of the allowed pairs, with the same solver.
        /// </summary>
        internal bool CanUse(string sourceSystemType, string targetSystemType, bool isPiggyBack, IQueryContext context)
        {
            if (isPiggyBack)
            {
                return true;
            }
            if (string.IsNullOrEmpty(sourceSystemType) || string.IsNullOrEmpty(targetSystemType))
            {
                return false;
            }
            for (int i = 0; i < allowedPairs.GetLength(0); i++)
            {
                string source = allowedPairs[i, 0];
                string target = allowedPairs[i, 1];
                if (sourceSystemType.StartsWith(source, StringComparison.Ordinal) && targetSystemType.StartsWith(target, StringComparison.Ordinal)
                    && sourceSystemType.Substring(source.Length) == targetSystemType.Substring(target.Length))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
