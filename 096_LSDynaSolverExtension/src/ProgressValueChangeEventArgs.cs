/*
 * Holds a progress range and current position as three settable integers, without checking that
 * Value lies within the range.
 */
namespace LSDynaSolverExtension
{
    public class ProgressValueChangeEventArgs
    {
        public int MinValue { get; set; }

        public int MaxValue { get; set; }

        public int Value { get; set; }

        public ProgressValueChangeEventArgs()
        {
        }
    }
}
