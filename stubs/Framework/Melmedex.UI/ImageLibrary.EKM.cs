// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.IO;
using Melmedex.UI.Toolkit;

namespace Melmedex.UI
{
    public partial class ImageLibrary
    {
        private readonly HashSet<string> files = new HashSet<string>();

        /// <summary>Takes in the image files of the folder, by name without extension.</summary>
        public void AddImagesFromDirectory(string directory)
        {
            foreach (string file in Directory.GetFiles(directory)) files.Add(Path.GetFileNameWithoutExtension(file));
        }

        /// <summary>The image of that name. The stand-in draws none, so an image is known by its name alone.</summary>
        public Image this[string name] { get { return new Image(name); } }
    }
}
