// Stand-in of the EKM connector client library: connections to a repository server (see Server.cs).
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.melmedex.ingress.client.api
{
    /// <summary>The saved connections of this machine and the ones open in this process.</summary>
    public static class ConnectionFactory
    {
        private static readonly Dictionary<string, Connection> saved = new Dictionary<string, Connection>();

        public static List<string> GetConnectionNames()
        {
            lock (saved) return saved.Keys.ToList();
        }

        public static bool HasConnection(string name)
        {
            lock (saved) return name != null && saved.ContainsKey(name);
        }

        /// <summary>Signs in to the server at the URL and returns the open connection (not saved yet).</summary>
        public static Connection Open(string url, string user, string password, string workspace, bool cacheEnabled)
        {
            Connection connection = new Connection(new Uri(url), user, password, workspace);
            connection.Open();
            return connection;
        }

        /// <summary>Signs in with a token to the workspace of the server at the URL.</summary>
        public static Connection Connect(string url, string user, string token, string workspace)
        {
            return Open(url, user, token, workspace, false);
        }

        /// <summary>Signs in to the default workspace of the server at the URL.</summary>
        public static Connection Open(string url, string user, string password)
        {
            return Open(url, user, password, "Default", false);
        }

        /// <summary>Opens the saved connection with its saved credentials.</summary>
        public static Connection Load(string name, bool open)
        {
            Connection connection = Load(name);
            if (connection == null) throw new ConnectorException("No connection named '" + name + "'.");
            if (open && !connection.IsOpen()) connection.Open();
            return connection;
        }

        /// <summary>Opens the saved connection with the credentials given.</summary>
        public static Connection Load(string name, string user, string password, bool open)
        {
            Connection connection = Load(name);
            if (connection == null) throw new ConnectorException("No connection named '" + name + "'.");
            if (connection.IsOpen()) connection.Close(false, true);
            connection.SetCredentials(user, password);
            if (open) connection.Open();
            return connection;
        }

        public static Connection Load(string name)
        {
            lock (saved)
            {
                Connection connection;
                return name != null && saved.TryGetValue(name, out connection) ? connection : null;
            }
        }

        public static ConnectionDetails GetConnectionDetails(string name)
        {
            Connection connection = Load(name);
            return connection == null ? null : new ConnectionDetails(connection);
        }

        /// <summary>The saved connection to this server and workspace, or null.</summary>
        public static ConnectionDetails FindConnection(string server, string workspace)
        {
            lock (saved)
                return saved.Values.Where(c => c.GetLocation().ToString().TrimEnd('/') == (server ?? string.Empty).TrimEnd('/') && c.GetWorkspace() == workspace)
                    .Select(c => new ConnectionDetails(c)).FirstOrDefault();
        }

        public static void DeleteConnection(string name)
        {
            Connection connection = Load(name);
            if (connection == null) return;
            if (connection.IsOpen()) connection.Close(false, true);
            lock (saved) saved.Remove(name);
        }

        /// <summary>Closes every open connection.</summary>
        public static void Shutdown()
        {
            foreach (string name in GetConnectionNames())
            {
                Connection connection = Load(name);
                if (connection != null && connection.IsOpen()) connection.Close(false, true);
            }
        }

        internal static void Save(string name, Connection connection)
        {
            lock (saved)
            {
                foreach (string other in saved.Where(s => s.Value == connection).Select(s => s.Key).ToList()) saved.Remove(other);
                saved[name] = connection;
            }
        }
    }

    /// <summary>A connection to one workspace of a server as one user.</summary>
    public class Connection
    {
        private readonly Uri location;
        private string user;
        private string password;
        private string workspace;
        private string name;
        private bool savePassword;
        private DataManager dataManager;

        internal Connection(Uri location, string user, string password, string workspace)
        {
            this.location = location;
            this.user = user;
            this.password = password;
            this.workspace = string.IsNullOrEmpty(workspace) ? "Default" : workspace;
        }

        internal Server Server { get { return Server.Get(location); } }

        internal void SetCredentials(string user, string password)
        {
            this.user = user;
            this.password = password;
        }

        internal void Open()
        {
            Server.Authenticate(user, password);
            dataManager = new DataManager(this);
        }

        public bool IsOpen() { return dataManager != null; }

        public string GetName() { return name; }

        public string GetWorkspace() { return workspace; }

        public void SetWorkspace(string workspace) { this.workspace = string.IsNullOrEmpty(workspace) ? "Default" : workspace; }

        public string GetUsername() { return user; }

        public Uri GetLocation() { return location; }

        public DataManager GetDataManager()
        {
            if (dataManager == null) throw new ConnectionClosedException("The connection '" + name + "' is not open.");
            return dataManager;
        }

        /// <summary>Saves the connection under its name; the password stays only if asked for.</summary>
        public void Save(bool savePassword)
        {
            Save(name, savePassword);
        }

        public void Save(string name, bool savePassword)
        {
            if (string.IsNullOrEmpty(name)) throw new ConnectorException("A connection needs a name to be saved.");
            this.name = name;
            this.savePassword = savePassword;
            ConnectionFactory.Save(name, this);
        }

        /// <summary>Signs out; a password that was not saved is forgotten.</summary>
        /// <summary>Whether the password was saved with the connection (and is still known).</summary>
        internal bool HasSavedPassword { get { return savePassword && password != null; } }

        public void Close(bool wait, bool logout)
        {
            dataManager = null;
            if (logout && !savePassword) password = null;
        }
    }

    /// <summary>What is known of a saved connection.</summary>
    public class ConnectionDetails
    {
        private readonly Connection connection;

        internal ConnectionDetails(Connection connection) { this.connection = connection; }

        public bool IsOpened() { return connection.IsOpen(); }

        public Uri GetLocation() { return connection.GetLocation(); }

        public string GetName() { return connection.GetName(); }

        public string GetWorkspace() { return connection.GetWorkspace(); }

        public string GetUsername() { return connection.GetUsername(); }

        public bool HasSavedCredentials() { return connection.HasSavedPassword; }

        /// <summary>The workspaces the user may work in: the server's default one and the connection's own.</summary>
        public List<string> GetAvailableWorkspaces()
        {
            return new[] { "Default", connection.GetWorkspace() }.Distinct().ToList();
        }
    }

    /// <summary>An error reported by the server or the connector.</summary>
    public class ConnectorException : Exception
    {
        public ConnectorException(string message) : base(message) { }

        public string GetMessage() { return Message; }
    }

    /// <summary>The server refused the user name or password.</summary>
    public class InvalidCredentialsException : ConnectorException
    {
        public InvalidCredentialsException(string message) : base(message) { }
    }

    /// <summary>The server has no free connection left for the user.</summary>
    public class TooManyConnectionsException : ConnectorException
    {
        public TooManyConnectionsException(string message) : base(message) { }
    }

    /// <summary>The connection used is closed.</summary>
    public class ConnectionClosedException : ConnectorException
    {
        public ConnectionClosedException(string message) : base(message) { }
    }

    /// <summary>A transfer's state handed to a listener.</summary>
    public class TransferEvent
    {
        private readonly string localPath;
        private readonly string remotePath;
        private readonly int progress;
        private readonly ConnectorException error;

        internal TransferEvent(string localPath, string remotePath, int progress, ConnectorException error)
        {
            this.localPath = localPath;
            this.remotePath = remotePath;
            this.progress = progress;
            this.error = error;
        }

        public string GetLocalPath() { return localPath; }

        public string GetRemotePath() { return remotePath; }

        public int GetProgress() { return progress; }

        public ConnectorException GetError() { return error; }

        public DateTime GetLastModified() { return System.IO.File.GetLastWriteTimeUtc(localPath); }
    }

    /// <summary>Listener of uploads and downloads; each event does nothing until overridden.</summary>
    public abstract class TransferEventAdapter
    {
        public virtual void TransferStarted(TransferEvent eventObj) { }
        public virtual void TransferCanceled(TransferEvent eventObj) { }
        public virtual void TransferCached(TransferEvent eventObj) { }
        public virtual void TransferCompleted(TransferEvent eventObj) { }
        public virtual void TransferFailed(TransferEvent eventObj) { }
        public virtual void TransferProgress(TransferEvent eventObj) { }
        public virtual void MetadataExtractionStarted(TransferEvent eventObj) { }
        public virtual void MetadataExtractionEnded(TransferEvent eventObj) { }
        public virtual void FileDownloaded(TransferEvent eventObj) { }
    }
}
