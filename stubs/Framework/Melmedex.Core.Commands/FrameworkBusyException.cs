// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    /// <summary>The framework is running other work and can't take an operation now.</summary>
    public partial class FrameworkBusyException : Exception
    {
        public FrameworkBusyException(string message) : base(message) { }
    }
}
