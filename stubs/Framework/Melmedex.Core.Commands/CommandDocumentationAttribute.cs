// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    /// <summary>A command's description in the command documentation.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public partial class CommandDocumentationAttribute : Attribute
    {
        public CommandDocumentationAttribute(string text) { Text = text; }

        public string Text { get; private set; }
    }

    /// <summary>A command parameter's description in the command documentation.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public partial class ParameterDocumentationAttribute : Attribute
    {
        public ParameterDocumentationAttribute(string text) { Text = text; }

        public string Text { get; private set; }
    }
}
