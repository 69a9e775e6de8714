// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Addins
{
    /// <summary>A group of cells of a system template, with the image the toolbox shows for it.</summary>
    public partial class ComponentGroup
    {
        public ComponentGroup(string[] displayNames, string[] componentTemplates)
        {
            DisplayNames = displayNames;
            ComponentTemplates = componentTemplates;
        }

        public string[] DisplayNames { get; private set; }
        public string[] ComponentTemplates { get; private set; }
        public string Image { get; private set; }

        public ComponentGroup SetImage(string image) { Image = image; return this; }
    }
}
