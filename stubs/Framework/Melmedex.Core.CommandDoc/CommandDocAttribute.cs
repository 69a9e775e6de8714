// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.CommandDoc
{
    /// <summary>Points a command at its entry in the command documentation.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public partial class CommandDocAttribute : Attribute
    {
        public int EntryId { get; set; }
    }
}
