// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    /// <summary>Sets an output that may be null (not asked for).</summary>
    public static partial class OutputExtensions
    {
        public static void SetIfNotNull<T>(this Output<T> output, T value)
        {
            if (output != null) output.Set(value);
        }
    }
}
