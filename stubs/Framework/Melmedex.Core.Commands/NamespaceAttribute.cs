// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    /// <summary>The command namespace of a command class whose [Command] names none.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public partial class NamespaceAttribute : Attribute
    {
        public NamespaceAttribute(string name) { Name = name; }

        public string Name { get; private set; }

        public static string Of(Type commandType)
        {
            NamespaceAttribute attribute = (NamespaceAttribute)GetCustomAttribute(commandType, typeof(NamespaceAttribute));
            return attribute == null ? null : attribute.Name;
        }
    }
}
