// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Utilities
{
    /// <summary>The framework's trace: here the standard error stream.</summary>
    public static partial class TraceWriter
    {
        public static void WriteLine(string format, params object[] arguments)
        {
            Console.Error.WriteLine(arguments.Length == 0 ? format : string.Format(format, arguments));
        }
    }
}
