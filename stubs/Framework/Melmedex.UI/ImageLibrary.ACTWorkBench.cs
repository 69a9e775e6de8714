// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.UI.Toolkit;

namespace Melmedex.UI
{
    /// <summary>Images by name: those added from image files (a file's name without extension).</summary>
    public partial class ImageLibrary
    {
        private static readonly string[] Extensions = { ".png", ".bmp", ".gif", ".jpg", ".ico" };
        private readonly Dictionary<string, string> files = new Dictionary<string, string>();

        /// <summary>The image of that name; a name the library lacks is the host's image of that name.</summary>
        public Image this[string name] { get { return new Image(name); } }

        public bool Contains(string name) { return files.ContainsKey(name); }

        public void AddImageFromFile(string path) { files[Path.GetFileNameWithoutExtension(path)] = path; }

        public void AddImagesFromDirectory(string directory)
        {
            if (!Directory.Exists(directory)) return;
            foreach (string file in Directory.GetFiles(directory).Where(f => Extensions.Contains(Path.GetExtension(f).ToLowerInvariant())))
                AddImageFromFile(file);
        }
    }
}
