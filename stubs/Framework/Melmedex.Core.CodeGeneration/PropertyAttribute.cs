// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.CodeGeneration
{
    /// <summary>How a generated property is edited and who may set it.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyAttribute : Attribute
    {
        public PropertyEditors PropertyEditorType { get; set; }

        public PropertyAccess PropertyAccessType { get; set; }
    }

    public enum PropertyEditors
    {
        Reference,
        List
    }

    [Flags]
    public enum PropertyAccess
    {
        None = 0,
        CreateOnly = 1,
        Player = 2
    }
}
