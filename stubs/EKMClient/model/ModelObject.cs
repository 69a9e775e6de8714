// Stand-in of the EKM connector model's ModelObject: a file or folder of the store.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace com.melmedex.ingress.connector.model
{
    public class ModelObject
    {
        private readonly string _root;

        internal ModelObject(string root, string path)
        {
            _root = root;
            Path = path;
        }

        public string Path { get; private set; }

        private string LocalPath
        {
            get { return System.IO.Path.Combine(_root, Path.Trim('/').Replace('/', System.IO.Path.DirectorySeparatorChar)); }
        }

        public Reference.ReferenceType RefType
        {
            get { return File.Exists(LocalPath) ? Reference.ReferenceType.FILE : Reference.ReferenceType.FOLDER; }
        }

        public string GetDisplayName()
        {
            string name = Path.TrimEnd('/');
            return name.Length == 0 ? "/" : name.Substring(name.LastIndexOf('/') + 1);
        }

        /// <summary>
        /// The objects of a folder, by name.
        /// </summary>
        public IDictionary<string, ModelObject> Children
        {
            get
            {
                if (RefType == Reference.ReferenceType.FILE)
                    return new Dictionary<string, ModelObject>();
                string prefix = Path.TrimEnd('/') + "/";
                return Directory.EnumerateFileSystemEntries(LocalPath)
                    .Select(System.IO.Path.GetFileName)
                    .ToDictionary(name => name, name => new ModelObject(_root, prefix + name));
            }
        }

        /// <summary>
        /// The folder holding the object; null for the root and the folders at its top.
        /// </summary>
        public object Parent
        {
            get
            {
                string path = Path.TrimEnd('/');
                int slash = path.LastIndexOf('/');
                if (slash <= 0)
                    return null;
                return new ModelObject(_root, path.Substring(0, slash));
            }
        }
    }
}
