// Stand-in of the host framework (see README): written from part 017's calls.
using System;

namespace Melmedex.Utilities
{
    public static partial class TraceWriter
    {
        /// <summary>Writes to the trace without ending the line.</summary>
        public static void Write(string format, params object[] arguments)
        {
            Console.Error.Write(arguments.Length == 0 ? format : string.Format(format, arguments));
        }
    }
}
