// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    public partial class CommandManager
    {
        /// <summary>Whether the name is the command's full name: its own name where it has no namespace (091's
        /// GetSolutionStatus), not a bare name or alias another command is also found by.</summary>
        private static bool IsFullName(Type type, string name)
        {
            CommandAttribute attribute = (CommandAttribute)Attribute.GetCustomAttribute(type, typeof(CommandAttribute));
            return attribute != null && string.IsNullOrEmpty(attribute.Namespace ?? NamespaceAttribute.Of(type))
                && (attribute.Name ?? DocumentCommandAttribute.NameOf(type)) == name;
        }
    }
}
