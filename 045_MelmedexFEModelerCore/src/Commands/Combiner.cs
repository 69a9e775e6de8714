/*
 * Builds every non-empty subset of a list of strings by counting down through bit masks, where
 * mask bit j selects input element j, then sorts the subsets with this class's own size comparer.
 */
using Melmedex.Core.Locale;
using System.Collections.Generic;

namespace Melmedex.FEModeler.Core.Commands
{
    internal class Combiner : IComparer<List<string>>
    {
        public Combiner() { }

        public List<List<string>> GenerateCombinations(List<string> inputList)
        {
            int n = inputList.Count;

            if (n >= 32)
            {
                throw new System.InvalidOperationException(Message.Format("The input list is too large."));
            }
           
            if (n == 0)
            {
                return null;
            }
            // Only the low n bits stay set, so the loop visits masks 2^n-1 down to 1. For n = 3,
            // max is 7 and seven subsets result; mask 5 picks elements 0 and 2.
            uint max = 0xFFFFFFFF;
            max >>= (32 - n);

            List<List<string>> results = new List<List<string>>();

            for (uint i = max; (i) > 0; i--)
            {
                List<string> l = new List<string>();
                for (int j = 0; j < inputList.Count; j++)
                {
                    if (BitTest(i, j))
                    {
                        l.Add(inputList[j]);
                    }
                }
                results.Add(l);
            }
            results.Sort(this);

            return results;
        }

        private bool BitTest(uint index, int i)
        {
            int number = 1;
            if ((index & (number << i)) == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Longer lists sort first. Equal sizes compare as 0, and List.Sort is not stable, so the
        /// order among same-size subsets is not fixed.
        /// </summary>
        public int Compare(List<string> x, List<string> y)
        {
            if (x.Count < y.Count)
            {
                return 1;
            }
            else if (x.Count > y.Count)
            {
                return -1;
            }
            
            return 0;
        }
    }
}
