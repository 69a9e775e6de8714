// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Addins
{
    /// <summary>Names an add-in class.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public partial class AddinAttribute : Attribute
    {
        public AddinAttribute(string name) { Name = name; }
        public string Name { get; private set; }
    }
}
