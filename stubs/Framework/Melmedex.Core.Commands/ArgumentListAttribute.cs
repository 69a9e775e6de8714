// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    /// <summary>The order in which a command's arguments are written to the journal.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public partial class ArgumentListAttribute : Attribute
    {
        public ArgumentListAttribute(string[] names) { Names = names; }
        public string[] Names { get; private set; }
    }
}
