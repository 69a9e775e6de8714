// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    /// <summary>Marks a documented command; it is registered under its class name without the "Command" suffix.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public partial class DocumentCommandAttribute : CommandAttribute
    {
        public DocumentCommandAttribute() : base(null) { }

        public static string NameOf(Type commandType)
        {
            string name = commandType.Name;
            return name.EndsWith("Command", StringComparison.Ordinal) ? name.Substring(0, name.Length - "Command".Length) : name;
        }
    }
}
