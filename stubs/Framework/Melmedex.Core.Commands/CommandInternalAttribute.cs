// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    /// <summary>Marks a command meant for the host's own use, not for journals or scripts.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public partial class CommandInternalAttribute : Attribute
    {
    }
}
