using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using com.melmedex.ingress.client.api;
using com.melmedex.ingress.connector.model;
using Melmedex.Core.DataModel;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using Melmedex.Utilities.Sdk;

namespace Melmedex.EKM.Models
{
    /// <summary>
    /// Defines the current repository connection in Foundation.
    /// </summary>
    [Published]
    public sealed class RepositoryModel
    {
        private static RepositoryModel _instance = null;
        public bool MetaDataGenerationSuppressed;
        public bool RepositoryProjectChanged;
        public RepositoryAlertSetting AlertSetting = new RepositoryAlertSetting();

        [Published]
        public static RepositoryModel Instance
        {
            get
            {
                // The single instance is created on first access. The private constructor keeps it
                // the only one.
                if (_instance == null)
                {
                    _instance = new RepositoryModel();
                }

                return _instance;
            }
        }

        private RepositoryModel()
        {
            // The constructor starts from the same default settings that ResetSettings restores.
            this.Setting = new RepositorySetting();
        }

        /// <summary>
        /// The current Repository open.
        /// </summary>
        public Repository Repository { get; private set; }

        /// <summary>
        /// Gets the current settings for git or ekm repo.
        /// </summary>
        public RepositorySetting Setting { get; private set; }

        /// <summary>
        /// Flag to take backup of the project file.
        /// </summary>
        public bool CheckOutValue { get; set; }

        /// <summary>
        /// The check-in comments.
        /// </summary>
        public string CheckinComments { get; set; }

        /// <summary>
        /// The current user name.
        /// </summary>
        public string User
        {
            get
            {
                // When no repository is open, this returns an empty string rather than null.
                // Server, ConnectionName and Workspace follow the same rule.
                return this.Repository != null ? this.Repository.UserName : string.Empty;
            }
        }

        /// <summary>
        /// The server address.
        /// </summary>
        public string Server
        {
            get
            {
                return this.Repository != null ? this.Repository.Server : string.Empty;
            }
        }

        /// <summary>
        /// The current connection name.
        /// </summary>
        public string ConnectionName
        {
            get
            {
                return this.Repository != null ? this.Repository.ConnectionName : string.Empty;
            }
        }

        /// <summary>
        /// The current workspace.
        /// </summary>
        public string Workspace
        {
            get
            {
                return this.Repository != null ? this.Repository.Workspace : string.Empty;
            }
        }

        /// <summary>
        /// Indicates whether a connection is current open.
        /// </summary>
        public bool IsConnectionOpen(string connectionName)
        {
            // This is false when nothing is open or when another connection is current. Only a
            // matching name reaches Connection.IsOpen.
            if (this.Repository == null) return false;
            if (this.Repository.ConnectionName != connectionName) return false;
            return this.Repository.Connection.IsOpen();
        }

        /// <summary>
        /// Opens a cached connection.
        /// </summary>
        /// <param name="name">The connection name.</param>
        public void OpenConnection(string name)
        {
            // The name is checked before the current repository is closed, so an unknown name
            // throws and leaves the open connection untouched.
            if (!ConnectionFactory.HasConnection(name))
            {
                throw new Exception(Message.Format("No connection exists with the name '{0}'.", name));
            }
            // The current repository is closed before loading, so if Load throws, the model is
            // left with no open connection.
            if (this.Repository != null)
            {
                this.CloseConnection();
            }
            Connection con = ConnectionFactory.Load(name, true);
            this.OpenConnection(con);
        }

        /// <summary>
        /// Open a cached connection with the given user name and password.
        /// </summary>
        /// <param name="name">The connection name.</param>
        /// <param name="user">The user name.</param>
        /// <param name="pass">The user password.</param>
        public void OpenConnection(string name, string user, string pass, bool saveCreds)
        {
            if (!ConnectionFactory.HasConnection(name))
            {
                throw new Exception(Message.Format("No connection exists with the name '{0}'.", name));
            }
            if (this.Repository != null)
            {
                this.CloseConnection();
            }
            Connection con = ConnectionFactory.Load(name, user, pass, true);
            // Credentials are written back only when saveCreds is set; otherwise they stay in
            // memory for this session.
            if (saveCreds)
            {
                con.Save(true);
            }
            this.OpenConnection(con);
        }

        /// <summary>
        /// Opens a connection and saves it as the given name.
        /// </summary>
        /// <param name="name">The connection name.</param>
        /// <param name="server">The server address.</param>
        /// <param name="space">The initial work space.</param>
        /// <param name="user">The current user name.</param>
        /// <param name="pass">The user password.</param>
        public void OpenConnection(string name, string server, string space, string user, string pass, bool saveCreds)
        {
            // Unlike the named overloads, this one closes the current repository before anything
            // can fail, so a failed Open leaves no connection.
            if (this.Repository != null)
            {
                this.CloseConnection();
            }
            Connection con = ConnectionFactory.Open(server, user, pass, null, true);
            // The workspace is set before Save, so it is already in place when the connection is
            // stored under name.
            con.SetWorkspace(space);
            con.Save(name,saveCreds);
            this.OpenConnection(con);
        }

        /// <summary>
        /// Opens the repository with the given connection.
        /// </summary>
        /// <param name="conn">The repository connection instance.</param>
        public void OpenConnection(Connection conn)
        {
            // This replaces Repository without closing the previous one. The public overloads
            // above close it first.
            this.Repository = new Repository(conn);
            // Set the EKM environment variable.
            ProjectUtility.SetEkmEnvironmentVariable(true);
        }

        /// <summary>
        /// Indicates whether the current connection is open.
        /// </summary>
        public bool IsConnectionOpen()
        {
            if (this.Repository == null) return false;
            return this.Repository.Connection.IsOpen();
        }

        /// <summary>
        /// Indicates whether transfer of project to EKM is in progress.
        /// </summary>
        public bool IsProjectUploaded()
        {
            if (!this.IsConnectionOpen())
                return false;

            // While copying files to server.
            if (FileTransferEventAdapter.Instance.IsCacheTransferInProgress)
                return false;

            // If connection exists and while quiting the project, it is being saved on the repository.
            return this.Busy;
        }

        public bool Busy { get; set; }

        public bool OpeningFromRepository { get; set; }

        /// <summary>
        /// Closes the current repository connection.
        /// </summary>
        public void CloseConnection()
        {
            if (this.Repository == null) return;
            this.Repository.CloseConnection();
            this.Repository = null;
        }

        /// <summary>
        /// Closes the named repository connection if open.
        /// </summary>
        /// <param name="name">The connection name.</param>
        public void CloseConnection(string name)
        {
            if (this.Repository == null) return;
            if (this.Repository.Name != name) return;
            this.Repository.CloseConnection();
            this.Repository = null;
        }

        /// <summary>
        /// Deletes the named connection.
        /// </summary>
        /// <param name="name">The connection name.</param>
        public void DeleteConnection(string name)
        {
            // The open repository is closed first, but only when its Name matches. The stored
            // connection is deleted either way.
            this.CloseConnection(name);
            ConnectionFactory.DeleteConnection(name);
        }

        /// <summary>
        /// Gets the model object at the given path.
        /// </summary>
        public ModelObject GetObject(string path)
        {
            return this.GetObject(path, false);
        }

        /// <summary>
        /// Gets the model object at the given path.
        /// </summary>
        public ModelObject GetObject(string path, Boolean downloadFromServer)
        {
            // When nothing is open, this returns null instead of throwing.
            if (this.Repository == null) return null;
            return this.Repository.GetObject(path, downloadFromServer);
        }

        /// <summary>
        /// Set if Render Project Command invokes an Operation that modifies the Project Container or the Repository workspace(s)
        /// </summary>
        public bool OnOperationFromRepository { get; set; }

        /// <summary>
        /// Indicates that a getChanges operation is happening from repository menu and not happening internally
        /// </summary>
        public bool OnExplicitGetChanges { get; set; }

        /// <summary>
        /// Resets all the workbench settings to default values.
        /// </summary>
        public void ResetSettings()
        {
            this.Setting = new RepositorySetting();
        }

        public void SetRepositorySetting(RepositorySetting setting)
        {
            this.Setting = setting;
        }
        
        public bool IsLocalProjectChanged(String localProject)
        {
            // A null or empty path reports no change without touching the file system.
            if (string.IsNullOrEmpty(localProject))
                return false;
            // For a path that does not exist, File.GetLastWriteTimeUtc returns 1601-01-01 rather
            // than throwing, so a missing file only counts as changed if LocalTime is earlier
            // still.
            DateTime lastModified = File.GetLastWriteTimeUtc(localProject).ToUniversalTime();
            // Drops the sub-second part so that a file written within the same second as
            // Setting.LocalTime counts as unchanged. For example, 10:15:30.750 becomes 10:15:30,
            // which is not later than a LocalTime of 10:15:30.
            DateTime currentFileTime = new DateTime(lastModified.Year, lastModified.Month, lastModified.Day,
                lastModified.Hour, lastModified.Minute, lastModified.Second);
            return currentFileTime > this.Setting.LocalTime;
        }

        public static bool HasImportedRepositoryFiles()
        {
            DataReferenceSet drs = GetRepositoryFilesQuery.InvokeAndWait();
            // This is true when the query returns at least one data reference.
            return drs.Count > 0 ? true : false;
        }
    }
}
