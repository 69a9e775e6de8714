/*
 * Compares analyses by their Id alone, so hash-based collections treat two analysis objects with
 * equal Ids as the same entry.
 */
using Melmedex.ACT.Interfaces.Analysis;
using System.Collections.Generic;

namespace LSDynaSolverExtension
{
    public class AnalysisComparer : IEqualityComparer<IAnalysis>
    {
        public bool Equals(IAnalysis x, IAnalysis y)
        {
            return x.Id == y.Id;
        }

        public int GetHashCode(IAnalysis obj)
        {
            return obj.Id.GetHashCode();
        }
    }
}
