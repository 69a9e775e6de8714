// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>An image of the host's image library, known by its name.</summary>
    public partial class Image
    {
        public Image(string name) { Name = name; }

        public string Name { get; private set; }

        public static implicit operator Image(string name) { return name == null ? null : new Image(name); }

        public static implicit operator string(Image image) { return image == null ? null : image.Name; }

        /// <summary>An image drawn over another (the stand-in names the pair).</summary>
        public static Image CreateMergedImage(Image image, Image overlay) { return new Image(image.Name + "+" + overlay.Name); }
    }
}
