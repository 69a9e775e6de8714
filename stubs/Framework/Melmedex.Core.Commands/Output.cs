// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public static partial class Output
    {
        public static void SetIfNotNull<T>(this Output<T> output, T value)
        {
            if (output != null) output.Set(value);
        }
    }
}
