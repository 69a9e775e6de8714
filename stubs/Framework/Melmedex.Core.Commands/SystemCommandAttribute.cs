// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    /// <summary>Marks a command that other add-ins invoke; registered like any command, under its ID.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public partial class SystemCommandAttribute : CommandAttribute
    {
        public string ID
        {
            get { return Name; }
            set { Name = value; }
        }
    }
}
