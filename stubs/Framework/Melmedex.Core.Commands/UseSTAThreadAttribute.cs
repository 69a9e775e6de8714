// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    /// <summary>Marks a command the host runs on a single-threaded apartment thread; the stand-in runs every command on the caller's thread.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public partial class UseSTAThreadAttribute : Attribute
    {
    }
}
