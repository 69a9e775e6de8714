// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.IO;

namespace Melmedex.UI.Toolkit
{
    /// <summary>A library of images (null: the default one), known by their file names without extension.</summary>
    public partial class ImageLibrary
    {
        private readonly Dictionary<string, Image> images = new Dictionary<string, Image>();

        /// <summary>Adds the images of a folder; a missing folder adds none.</summary>
        public void AddImagesFromDirectory(string directory)
        {
            if (!Directory.Exists(directory)) return;
            foreach (string file in Directory.GetFiles(directory))
                images[Path.GetFileNameWithoutExtension(file)] = new Image(Path.GetFileNameWithoutExtension(file));
        }

        /// <summary>The image of that name; the stand-in draws nothing, so an image not in the library is known by its name alone.</summary>
        public Image this[string name]
        {
            get
            {
                Image image;
                return images.TryGetValue(name, out image) ? image : new Image(name);
            }
        }
    }
}
