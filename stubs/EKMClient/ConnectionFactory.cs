// Stand-in of the EKM client's ConnectionFactory. The data-management server is not rebuilt: a
// connection's store is a folder of this machine, the server argument when it names one (a path
// or a file: URI), else a folder under the temporary folder named after the server's host.
using System;
using System.IO;

namespace com.melmedex.ingress.client.api
{
    public static class ConnectionFactory
    {
        public static Connection Connect(string serverUrl, string user, string token, string workspace)
        {
            return Open(serverUrl, user, token);
        }

        public static Connection Open(string server, string user, string password)
        {
            Uri uri;
            string root;
            if (Uri.TryCreate(server, UriKind.Absolute, out uri) && !uri.IsFile)
                root = Path.Combine(Path.GetTempPath(), "ekm", uri.Host);
            else
                root = uri != null ? uri.LocalPath : server;
            Directory.CreateDirectory(root);
            return new Connection(root, user);
        }
    }
}
