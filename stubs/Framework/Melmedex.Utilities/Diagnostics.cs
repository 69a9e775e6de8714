// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Utilities
{
    public static partial class Diagnostics
    {
        /// <summary>The exception's type, message and stack, then those of each inner exception.</summary>
        public static string FullExceptionTrace(this Exception exception)
        {
            string trace = "";
            for (Exception e = exception; e != null; e = e.InnerException)
                trace += (trace.Length > 0 ? Environment.NewLine + "---> " : "") + e.GetType().FullName + ": " + e.Message + Environment.NewLine + e.StackTrace;
            return trace;
        }
    }
}
