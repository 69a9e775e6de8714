// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Utilities
{
    public partial class ApplicationConfiguration
    {
        /// <summary>Whether the program runs on the Mono runtime.</summary>
        public bool IsRuntimeMono { get { return Type.GetType("Mono.Runtime") != null; } }
    }
}
