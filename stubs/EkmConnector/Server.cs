// Stand-in of the EKM Server and of its connector client library (com.melmedex.ingress.*), which
// can't be had: only the members the EKM add-in calls, written from its callers. The servers are a
// folder on this machine (EKM_SERVER_ROOT, else <temp>/ekm-server): its users.txt holds the
// accounts ("name password" a line, written by the servers' administrator), and each server URL
// has a sub-folder whose data/ holds the repository's folders and files. Version control, check-out, lock, alert and
// property state is kept in memory for the life of the process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.melmedex.ingress.connector.model;

namespace com.melmedex.ingress.client.api
{
    /// <summary>One repository server: its accounts, folders, files and their state.</summary>
    internal class Server
    {
        private static readonly Dictionary<string, Server> servers = new Dictionary<string, Server>();

        internal readonly Uri Location;
        internal readonly string Root;
        internal readonly string Directory;
        internal readonly string DataDirectory;
        internal readonly Dictionary<string, ObjectState> States = new Dictionary<string, ObjectState>(StringComparer.Ordinal);
        private int nextId = 1;

        private Server(Uri location)
        {
            Location = location;
            Root = Environment.GetEnvironmentVariable("EKM_SERVER_ROOT");
            if (string.IsNullOrEmpty(Root)) Root = Path.Combine(Path.GetTempPath(), "ekm-server");
            string name = (location.Host + "_" + location.Port + location.AbsolutePath).Replace('/', '_').Replace(':', '_').TrimEnd('_');
            Directory = Path.Combine(Root, name);
            DataDirectory = Path.Combine(Directory, "data");
            foreach (string folder in new[] { "/Data/My Data", "/Data/Shared Data", "/System/User Accounts/Users" })
                System.IO.Directory.CreateDirectory(ToLocal(folder));
        }

        internal static Server Get(Uri location)
        {
            // A server is known by its folder's root and its URL, so that another root is another set of servers.
            string key = Environment.GetEnvironmentVariable("EKM_SERVER_ROOT") + "|" + location.GetLeftPart(UriPartial.Path).TrimEnd('/');
            lock (servers)
            {
                Server server;
                if (!servers.TryGetValue(key, out server)) servers[key] = server = new Server(location);
                return server;
            }
        }

        /// <summary>Checks the user's password against the server's accounts; a user's own folders and profile are made at the first sign-in.</summary>
        internal void Authenticate(string user, string password)
        {
            string accounts = Path.Combine(Root, "users.txt");
            bool ok = File.Exists(accounts) && File.ReadAllLines(accounts)
                .Select(l => l.Trim().Split(new[] { ' ' }, 2))
                .Any(p => p.Length == 2 && p[0] == user && p[1] == (password ?? string.Empty));
            if (!ok) throw new InvalidCredentialsException("Login failed for user '" + user + "' on " + Location + ".");
            string home = "/System/User Accounts/Users/" + user;
            System.IO.Directory.CreateDirectory(ToLocal(home + "/emailsubscriber"));
            System.IO.Directory.CreateDirectory(ToLocal(home + "/Profile"));
            // The profile holds the user's e-mail address, empty until it is set.
            ObjectState profile = State(home + "/Profile");
            lock (States) if (!profile.Properties.ContainsKey("email")) profile.Properties["email"] = VariantFactory.CreateVariant(string.Empty);
        }

        internal string ToLocal(string path)
        {
            string relative = path.Trim('/').Replace('/', Path.DirectorySeparatorChar);
            return relative.Length == 0 ? DataDirectory : Path.Combine(DataDirectory, relative);
        }

        internal bool Exists(string path)
        {
            string local = ToLocal(path);
            return File.Exists(local) || System.IO.Directory.Exists(local);
        }

        internal ObjectState State(string path)
        {
            lock (States)
            {
                ObjectState state;
                if (!States.TryGetValue(path, out state))
                {
                    States[path] = state = new ObjectState { Id = nextId++ };
                    DateTime created = File.Exists(ToLocal(path)) ? File.GetCreationTimeUtc(ToLocal(path)) : DateTime.UtcNow;
                    state.Properties["creationTime"] = VariantFactory.CreateVariant(created.ToString("o"));
                }
                return state;
            }
        }

        internal string PathOfId(int id)
        {
            lock (States) return States.Where(s => s.Value.Id == id).Select(s => s.Key).FirstOrDefault();
        }

        /// <summary>Renames the state of an object and all below it, or drops it (newPath null).</summary>
        internal void MoveStates(string path, string newPath)
        {
            lock (States)
                foreach (string key in States.Keys.Where(k => k == path || k.StartsWith(path + "/")).ToList())
                {
                    ObjectState state = States[key];
                    States.Remove(key);
                    if (newPath != null) States[newPath + key.Substring(path.Length)] = state;
                }
        }
    }

    /// <summary>What the server keeps about one object beside its content.</summary>
    internal class ObjectState
    {
        internal int Id;
        internal bool Versioned;
        internal string CheckedOutBy;
        internal string LockedBy;
        internal int Version;
        internal byte[] VersionContent;
        internal DateTime VersionModified;
        internal readonly List<VersionHistoryItem> History = new List<VersionHistoryItem>();
        internal readonly Dictionary<string, Variant> Properties = new Dictionary<string, Variant>();
    }
}
