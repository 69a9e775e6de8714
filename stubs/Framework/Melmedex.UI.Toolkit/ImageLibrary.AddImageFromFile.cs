// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;

namespace Melmedex.UI.Toolkit
{
    public partial class ImageLibrary
    {
        public bool Contains(string name) { return images.ContainsKey(name); }

        /// <summary>Adds an image file under its name without extension.</summary>
        public void AddImageFromFile(string path)
        {
            string name = Path.GetFileNameWithoutExtension(path);
            images[name] = new Image(name);
        }
    }
}
