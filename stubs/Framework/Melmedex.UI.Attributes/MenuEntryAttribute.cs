// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Attributes
{
    /// <summary>Puts a GUI operation on the main menu.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public partial class MenuEntryAttribute : Attribute
    {
        public MenuEntryAttribute(string name) { Name = name; }
        public string Name { get; private set; }
        public double Priority { get; set; }
    }
}
