// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.CodeGeneration
{
    /// <summary>An attribute the code generator adds to a command.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class CommandAttributeExtensionAttribute : Attribute
    {
        public CommandAttributeExtensionAttribute(string extension) { Extension = extension; }
        public string Extension { get; }
    }
}
