// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    /// <summary>A command was given an argument it cannot use.</summary>
    public partial class CommandArgumentException : Exception
    {
        public CommandArgumentException(string message) : base(message) { }
    }
}
