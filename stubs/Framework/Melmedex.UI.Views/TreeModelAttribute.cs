// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Views
{
    /// <summary>Names the mapping under which a tree model shows.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public partial class TreeModelAttribute : Attribute
    {
        public string MappingName { get; set; }
    }

    /// <summary>An entity type a tree model shows, and whether it shows its children.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public partial class TreeModelEntityAttribute : Attribute
    {
        public TreeModelEntityAttribute(string entityType, bool showChildren)
        {
            EntityType = entityType;
            ShowChildren = showChildren;
        }

        public string EntityType { get; private set; }
        public bool ShowChildren { get; private set; }
    }
}
