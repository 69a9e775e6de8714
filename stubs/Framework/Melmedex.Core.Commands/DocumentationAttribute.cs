// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    /// <summary>The documentation text of a command or query (and an example of its use), or of one of its arguments.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field | AttributeTargets.Property)]
    public class DocumentationAttribute : Attribute
    {
        public DocumentationAttribute(string text) { Text = text; }

        public DocumentationAttribute(string text, string example) { Text = text; Example = example; }

        public string Text { get; }

        public string Example { get; }
    }
}
