/*
 * Maps a requested time onto the list of solver output times as 1-based set numbers and an
 * interpolation fraction. Times at or past either end, or close to a stored time, resolve to one
 * set with set_2, set_3 and frac left zero. Otherwise set_1 and set_2 bracket the time, frac gives
 * the linear position between them and set_3 names a further neighbouring set.
 */
using Melmedex.ACT.Interfaces.Post;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ACTLSDYNA.Interfaces
{
    /// <summary>
    /// Extension methods for result readers.
    /// </summary>
    public static class DynaResultReaderExtensions
    {
        /// <summary>
        /// this function interpolates the timesteps in the d3plot files per time.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="times"></param>
        /// <param name="resultTime"></param>
        public static void GetResultSetsAtTime(this IDynaResultReader reader, IEnumerable<double> times, double resultTime, out int set_1, out int set_2, out int set_3, out double frac)
        {
            int nSets;

            var timeSteps = times.ToList(); // non-linear and linear!
            nSets = timeSteps.Count;
            set_1 = set_2 = set_3 = 0;
            frac = 0.0;
            // An empty list leaves every output at zero.
            if (!timeSteps.Any())
                return;

            if (nSets <= 1 || resultTime <= timeSteps[0])
                set_1 = 1;
            else if (resultTime >= timeSteps[nSets - 1])
                set_1 = nSets;
            else
            {
                double tolerance = 0.01;
                // The snap tolerance is 1% of the interval on that side, so with times 0, 1, 2 a
                // request of 0.005 snaps to set 1.
                double delta = tolerance * (timeSteps[1] - timeSteps[0]);
                double delta_inv = tolerance * (timeSteps[nSets - 1] - timeSteps[nSets - 2]);

                if (resultTime <= timeSteps[0] + delta)
                    set_1 = 1;
                else if (resultTime >= timeSteps[nSets - 1] - delta_inv)
                    set_1 = nSets;
                else
                {
                    for (int i = 1; i < nSets - 1; i++)
                    {
                        delta = tolerance * (timeSteps[i] - timeSteps[i - 1]);
                        delta_inv = tolerance * (timeSteps[i + 1] - timeSteps[i]);
                        // A stored time matches if the request lies within 1% of the interval
                        // before it or 1% of the interval after it.
                        if ((resultTime >= (timeSteps[i] - delta)) && (resultTime <= (timeSteps[i] + delta_inv)))
                        {
                            set_1 = i + 1;
                            break;
                        }
                    }
                }
            }

            if (set_1 > 0)
            {
                resultTime = timeSteps[set_1 - 1];
                return;
            }

            set_1 = 1;
            for (int i = 0; i < nSets - 1; i++)
            {
                if ((resultTime >= timeSteps[i]) && (resultTime <= timeSteps[i + 1]))
                {
                    set_1 = i + 1;
                    set_2 = i + 2;
                    // With times 0, 1, 2 and a request of 1.5, this gives set_1 = 2, set_2 = 3 and
                    // frac = 0.5.
                    frac = (resultTime - timeSteps[i]) / (timeSteps[i + 1] - timeSteps[i]);
                    break;
                }
            }

            if (set_2 == 0)
                return;

            set_3 = set_2 + 1;
            // When set_2 is the last set, the extra set is taken before set_1 instead, which is 1
            // in the example above.
            if (set_2 == nSets)
                set_3 = set_1 - 1;
        }
    }
}
