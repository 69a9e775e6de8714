/*
 * Pins down how GetResultSetsAtTime places a time among stored state times: between two states it
 * returns their 1-based indices, a third neighbouring index and the later state's weight; near,
 * before or after the states it returns one index and zeros.
 */
using Melmedex.ACTLSDYNA.Interfaces;
using Xunit;

namespace Melmedex.Tests.P089
{
    public class ResultSetsAtTimeTests
    {
        private static readonly double[] Steps = { 0, 10, 20, 40 };

        /// <summary>
        /// The reader is a null reference, so these results come from the step times and the time
        /// alone.
        /// </summary>
        private static (int, int, int, double) At(double time, double[] steps = null)
        {
            ((IDynaResultReader)null).GetResultSetsAtTime(steps ?? Steps, time, out var s1, out var s2, out var s3, out var frac);
            return (s1, s2, s3, frac);
        }

        [Fact]
        public void BracketsTheTimeAndWeighsTheLaterSet()
        {
            // 12.5 lies between 10 and 20, that is sets 2 and 3, and the weight is (12.5 - 10) /
            // 10 = 0.25.
            Assert.Equal((2, 3, 4, 0.25), At(12.5));
            // Between the last two states the third set is taken before the first.
            Assert.Equal((3, 4, 2, 0.5), At(30));
        }

        [Fact]
        public void SnapsToAStoredStateWithinOnePercent()
        {
            Assert.Equal((2, 0, 0, 0.0), At(10.05));
            Assert.Equal((2, 0, 0, 0.0), At(9.95));
            Assert.Equal((3, 0, 0, 0.0), At(20));
        }

        [Fact]
        public void ClampsToTheFirstAndLastStates()
        {
            Assert.Equal((1, 0, 0, 0.0), At(-5));
            Assert.Equal((4, 0, 0, 0.0), At(99));
            Assert.Equal((1, 0, 0, 0.0), At(3, new double[] { 7 }));
            Assert.Equal((0, 0, 0, 0.0), At(3, new double[0]));
        }
    }
}
