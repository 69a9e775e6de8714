// Stand-in of the host framework (see README): written from part 017's calls.
namespace Melmedex.Utilities
{
    /// <summary>The host's log: debug messages go to the trace.</summary>
    public static class LogService
    {
        public static void Debug(string format, params object[] arguments)
        {
            TraceWriter.WriteLine(format, arguments);
        }
    }
}
