// Stand-in of the EKM client's DataManager: finds the objects of the store by their path.
using System.IO;
using com.melmedex.ingress.connector.model;

namespace com.melmedex.ingress.client.api
{
    public class DataManager
    {
        private readonly string _root;

        internal DataManager(string root)
        {
            _root = root;
        }

        /// <summary>
        /// The file or folder at a path of the store ('/' separated), or null when there is none.
        /// </summary>
        public ModelObject FindByPath(string path)
        {
            string trimmed = (path ?? "").Trim('/');
            string local = trimmed.Length == 0 ? _root : Path.Combine(_root, trimmed.Replace('/', Path.DirectorySeparatorChar));
            if (!File.Exists(local) && !Directory.Exists(local))
                return null;
            return new ModelObject(_root, "/" + trimmed);
        }
    }
}
