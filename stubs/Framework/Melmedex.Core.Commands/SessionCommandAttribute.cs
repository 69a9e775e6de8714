// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    /// <summary>Marks a command of the session rather than of the project; registered like any command.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public partial class SessionCommandAttribute : CommandAttribute
    {
        public SessionCommandAttribute(string name) : base(name) { }
    }
}
