using System;
using System.Net;
using System.Net.Security;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Security.Cryptography.X509Certificates;

using Melmedex.Core.Locale;

using com.melmedex.ingress.client.api;
using com.melmedex.ingress.client.api.search;
using com.melmedex.ingress.connector.model;
using com.melmedex.ingress.connector.model.spec;
using com.melmedex.ingress.client.api.utils;

namespace Melmedex.EKM.Models
{
	/// <summary>
	/// This class contains information about the connection to the EKM Server
	/// </summary>
	public class Repository
	{
		/// <summary>
		/// The path of the shared queries
		/// </summary>
		public const string SharedQueries = "/Administration/Shared Queries";

		/// <summary>
		/// The path of the user's queries
		/// </summary>
		public const string MyQueries = "/Home/My Queries";

		/// <summary>
		/// The name of the individual workspace
		/// </summary>
		public const string IndividualWorkspace = "Individual";

		/// <summary>
		/// The name of the Shared Data folder
		/// </summary>
		public const string RepositoryFolder = "Shared Data";

		/// <summary>
		/// The name of the My Data folder
		/// </summary>
		public const string MyDataFolder = "My Data";

		/// <summary>
		/// The prefix of the data folders
		/// </summary>
		public const string PathPrefix = "/data";

		/// <summary>
		/// The root folder
		/// </summary>
		public const string RootFolder = "/";

		/// <summary>
		/// The Data Manager of the connection
		/// </summary>
		public DataManager DataManager
		{
			get;
			private set;
		}

		/// <summary>
		/// The Connection to the EKM Server
		/// </summary>
		public Connection Connection
		{
			get;
			private set;
		}

		/// <summary>
		/// The Root Folder of the EKM Server
		/// </summary>
		public ModelObject Root
		{
			get;
			set;
		}

		/// <summary>
		/// The Shared Data folder
		/// </summary>
		public ModelObject SharedData
		{
			get;
			set;
		}

		/// <summary>
		/// The My Data folder
		/// </summary>
		public ModelObject MyData
		{
			get;
			set;
		}

		/// <summary>
		/// The name of the connection
		/// </summary>
		public string Name
		{
			get
			{
				if (Connection != null)
				{
					return Connection.GetName();
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// The name of the connection
		/// </summary>
		public string ConnectionName
		{
			get
			{
				if (Connection != null)
				{
					return Connection.GetName();
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// The workspace of the connection
		/// </summary>
		public string Workspace
		{
			get
			{
				if (Connection != null)
				{
					return Connection.GetWorkspace();
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// The username of the connection
		/// </summary>
		public string UserName
		{
			get
			{
				if (Connection != null)
				{
					return Connection.GetUsername();
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// The server of the connection
		/// </summary>
		public string Server
		{
			get
			{
				if (Connection == null)
				{
					return string.Empty;
				}

				string url = Connection.GetLocation().ToString();
				if (url.EndsWith("/"))
				{
					url = url.Substring(0, url.Length - 1);
				}

				return url;
			}
		}

		// Cache these to speed up the updates
		// The key is the path to the object
		private Dictionary<string, ModelObject> _objectCache = new Dictionary<string, ModelObject>();
		private Dictionary<string, List<ModelObject>> _folderCache = new Dictionary<string, List<ModelObject>>();

		/// <summary>
		/// Constructor which takes the connection
		/// </summary>
		/// <param name="conn">The connection object</param>
		public Repository(Connection conn)
		{
			Connection = conn;
			DataManager = conn.GetDataManager();

			// These paths use the "/Data" prefix, the same form GetActualPath produces from "/My
			// Data" and "/Shared Data".
			Root = conn.GetDataManager().FindByPath(RootFolder);
			MyData = conn.GetDataManager().FindByPath("/Data/My Data");
			SharedData = conn.GetDataManager().FindByPath("/Data/Shared Data");
		}

		/// <summary>
		/// Gets the name of the connection from the connection path.
		/// </summary>
		/// <param name="path">Path to connection</param>
		/// <returns>Name of the connection.</returns>
		public static string GetConnectionName(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				return string.Empty;
			}

			char separator = '/';
			path = path.Replace('\\', separator);
			// Backslashes are turned into slashes first, so "Server1\Default/x" gives "Server1". A
			// path with no separator, or one that starts with it (index 0), is returned whole.
			int i = path.IndexOf(separator);
			if (i <= 0)
			{
				return path;
			}
			return path.Substring(0, i);
		}

		/// <summary>
		/// Makes the specified URL into a proper Uri for an EKM Server
		/// </summary>
		/// <param name="url">The url to fix</param>
		/// <returns>An EKM server Uri</returns>
		public static Uri GetServerUri(string url)
		{
			return new Uri((url.StartsWith("http://") || url.StartsWith("https://") ? "" : "http://") + url);
		}

		/// <summary>
		/// Closes the connection.
		/// </summary>
		public void CloseConnection()
		{
			// The caches are emptied first so no objects from the closed connection are handed out
			// later.
			ClearCache();

			if (Connection != null)
			{
				Connection.Close(false, true);
			}
			// After this, Name, Workspace, UserName and Server return empty strings.
			Connection = null;
		}

		/// <summary>
		/// Clear all cached objects
		/// </summary>
		public void ClearCache()
		{
			_objectCache.Clear();
			_folderCache.Clear();
		}

		/// <summary>
		/// Get the contents of a folder
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public List<ModelObject> GetFolderItems(string path)
		{
			string pth = GetActualPath(path);
			List<ModelObject> items = null;
			// A cached listing is returned as the same list instance, so a caller who changes it
			// changes the cache. Call RefreshFolderItems to force a reload.
			if (_folderCache.TryGetValue(pth, out items))
			{
				return items;
			}

			items = RepositoryModel.Instance.Repository.DataManager.GetListing(pth);
			// Add is safe here because TryGetValue has just shown the key is absent.
			_folderCache.Add(pth, items);

			return items;
		}

		/// <summary>
		/// Refresh the items in the specified folder
		/// </summary>
		/// <param name="path"></param>
		public void RefreshFolderItems(string path)
		{
			string pth = GetActualPath(path);
			// This only drops the cached listing. The next GetFolderItems call fetches it again.
			if (_folderCache.ContainsKey(pth))
			{
				_folderCache.Remove(pth);
			}
		}

		/// <summary>
		/// Check whether a folder exists
		/// </summary>
		/// <param name="path">The path of the folder to check</param>
		/// <returns>True if the folder exists, false if it doesn't</returns>
		public bool DoesFolderExist(string path)
		{
			//Fix up MyData or SharedData if necessary
			path = GetActualPath(path);
			// The root folder always exists, it's root
			if (path.Equals(RootFolder))
			{
				return true;
			}

			// refresh is true, so the cache is bypassed and the server state is read.
			ModelObject item = GetObject(path, true);
			return ((item != null) && (item.IsContainer()));
		}

		/// <summary>
		/// Check whether a file exists
		/// </summary>
		/// <param name="path">The path of the file to check</param>
		/// <returns>True if the file exists, false if it doesn't</returns>
		public bool DoesFileExist(string path)
		{
			//Fix up MyData or SharedData if necessary
			path = GetActualPath(path);

			ModelObject item = GetObject(path, true);
			return ((item != null) && (item.IsFile()));
		}

		/// <summary>
		/// Creates the specified folder
		/// </summary>
		/// <param name="parent">The parent folder path</param>
		/// <param name="folder">The folder name</param>
		public void CreateFolder(string parent, string folder)
		{
			//Fix up MyData or SharedData if necessary
			string ekmPath = GetActualPath(parent);

			DataManager.CreateFolder(ekmPath, folder);
		}

		/// <summary>
		/// Creates the folders in the specified EKM given path
		/// if they do not currently exist. This is mostly a "mk -p"
		/// command.
		/// </summary>
		/// <param name="path">The path to create</param>
		/// <returns>True if the file is created</returns>
		public bool CreateCompletePath(string path)
		{
			if (IsWellFormedEkmPath(path) == false)
			{
				throw new Exception(Message.Format(@"The path '{0}' is not a valid EKM path.", path));
			}
			//Fix up MyData or SharedData if necessary
			path = GetActualPath(path);

			// An existing folder is success, so repeated calls are harmless.
			if (DoesFolderExist(path))
			{
				return true;
			}

			List<string> partialPaths = new List<string>();
			// Example: for "/Data/A/B/C" where only "/Data" exists, the loop builds partialPaths
			// ["A","B","C"] and stops with paresentPath "/Data".
			string paresentPath = path.Substring(0, path.LastIndexOf(@"/"));
			partialPaths.Add(path.Substring(path.LastIndexOf(@"/") + 1));
			while (DoesFolderExist(paresentPath) == false)
			{
				int index = paresentPath.LastIndexOf(@"/");
				partialPaths.Insert(0, paresentPath.Substring(index + 1));
				paresentPath = paresentPath.Substring(0, index);
			}

			// This is the deepest existing ancestor. Each missing level below it is created in
			// order, top first.
			ModelObject parent = DataManager.FindByPath(paresentPath);
			// Now create the missing dirs
			foreach (string name in partialPaths)
			{
				//We have write permissions removing the entire complete path is not necessary
				if (IsWriteable(parent.Path))
				{
					ModelObject child = new ModelObject();
					child.Parent = parent;
					child.Name = name;
					child.Spec = new ModelSpec("Folder");
					child = DataManager.CreateModelObject(parent.Path, name, "Folder");
					// The parent is re-read by ArchiveId so the next level is created under the
					// server's copy of the new folder.
					parent = DataManager.FindById(child.ArchiveId);
				}
				else
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Checks if a given file on the EKM Server is currently being
		/// processed prior to upload.
		/// </summary>
		/// <param name="path">Path of a a file on the EKM server</param>
		/// <returns>True if the file is in the upload handler queue</returns>
		public bool IsDataExtractionPending(string path)
		{
			if (IsWellFormedEkmPath(path) == false)
			{
				throw new Exception(Message.Format(@"The path '{0}' is not a valid EKM path.", path));
			}
			//Fix up MyData or SharedData if necessary
			path = GetActualPath(path);
			return DataManager.IsDataExtractionPending(path);
		}

		/// <summary>
		/// Add the object to version control
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="checkout"></param>
		public void AddToVersionControl(ModelObject obj, bool checkout)
		{
			// The object returned by the server replaces obj, so the checkout and the cache key
			// both use the versioned copy.
			obj = DataManager.AddToVersionControl(obj, true);

			if (checkout)
			{
				DataManager.Checkout(obj, true, false);
			}
			// The cached entry is stale after a version-control change. Removing it makes the next
			// GetObject read it again. The same applies after each state change below.
			_objectCache.Remove(obj.GetViewPath());
		}

		/// <summary>
		/// Checks whether an object can be removed from version control
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public bool CanRemoveFromVersionControl(ModelObject obj)
		{
			bool remove = true;

			ModelObject parent = GetObject(obj.Parent.Path);
			// When the parent folder is versioned, the child cannot be taken out of version
			// control on its own.
			if (parent.IsUnderVersionControl())
			{
				remove = false;
			}

			return remove;
		}

		/// <summary>
		/// Removes the specified object from version control
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public bool RemoveFromVersionControl(ModelObject obj)
		{
			bool remove = true;

			// refresh is true here, unlike CanRemoveFromVersionControl, so the parent's current
			// versioning state is used.
			ModelObject parent = GetObject(obj.Parent.Path, true);
			if (parent.IsUnderVersionControl())
			{
				return false;
			}
			else
			{
				DataManager.RemoveFromVersionControl(obj, true);
			}
			_objectCache.Remove(obj.GetViewPath());

			return remove;
		}

		/// <summary>
		/// Checkins the specified object
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="keepCheckedOut"></param>
		/// <param name="comment"></param>
		/// <returns></returns>
		public bool Checkin(ModelObject obj, bool keepCheckedOut, string comment)
		{
			bool status = true;
			// When keepCheckedOut is true, the object is checked in and then checked out again, so
			// the comment is saved as a version and editing continues.
			DataManager.Checkin(obj, comment, true);

			if (keepCheckedOut)
			{
				DataManager.Checkout(obj, true, false);
			}
			_objectCache.Remove(obj.GetViewPath());

			return status;
		}

		/// <summary>
		/// Checks out the specified object
		/// </summary>
		/// <param name="obj"></param>
		public void Checkout(ModelObject obj)
		{
			DataManager.Checkout(obj, true, false);
			_objectCache.Remove(obj.GetViewPath());
		}

		/// <summary>
		/// Undoes the checkout of the specified object
		/// </summary>
		/// <param name="obj"></param>
		public void UndoCheckout(ModelObject obj)
		{
			DataManager.UndoCheckout(obj, true);
			_objectCache.Remove(obj.GetViewPath());
		}

		/// <summary>
		/// Locks the specified object
		/// </summary>
		/// <param name="obj"></param>
		public void Lock(ModelObject obj)
		{
			DataManager.Lock(obj, true);
			_objectCache.Remove(obj.GetViewPath());
		}

		/// <summary>
		/// Unlocks the specified object
		/// </summary>
		/// <param name="obj"></param>
		public void Unlock(ModelObject obj)
		{
			DataManager.Unlock(obj, true);
			_objectCache.Remove(obj.GetViewPath());
		}

		public static string GetCheckedOutUserName(ModelObject obj)
		{
			// This returns empty when the property is missing or holds null.
			Variant val = obj.Properties["checkedOutBy"];
			if (val != null)
			{
				return val.GetString();
			}
			return string.Empty;
		}

		public static string GetVersionNumber(ModelObject obj)
		{
			// The two properties are joined with a dot, e.g. "2" and "5" give "2.5". A missing
			// property throws.
			return obj.Properties["__vm-bn__"].GetString() + "." + obj.Properties["__vm-vn__"].GetString();
		}

		/// <summary>
		/// Returns true if the specified object is locked
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public static bool IsLocked(ModelObject obj)
		{
			CheckinStatus cs = obj.GetCheckinStatus();
			// A lock by anyone counts, whether the current user or another.
			return ((cs == CheckinStatus.LOCKED_OTHERS) || (cs == CheckinStatus.LOCKED_SELF));
		}

		/// <summary>
		/// Get the version history of the specified file
		/// </summary>
		/// <param name="path">The file</param>
		/// <returns>The version history</returns>
		public List<VersionHistoryItem> GetVersionHistory(string path)
		{
			if (IsWellFormedEkmPath(path) == false)
			{
				throw new Exception(Message.Format(@"The path '{0}' is not a valid EKM path.", path));
			}
			//Fix up MyData or SharedData if necessary
			path = GetActualPath(path);

			ModelObject obj = GetObject(path, true);

			if (obj == null)
			{
				throw new System.IO.DirectoryNotFoundException(Message.Format(@"No object was found at the path '{0}'.", path));
			}

			CheckinStatus versionStatus = obj.GetCheckinStatus();
			// The locked states are refused along with NOT_VERSIONED, so only the other check-in
			// states yield a history.
			if ((versionStatus == CheckinStatus.NOT_VERSIONED)
				|| (versionStatus == CheckinStatus.LOCKED_SELF)
				|| (versionStatus == CheckinStatus.LOCKED_OTHERS))
			{
				throw new Exception(Message.Format(@"The path '{0}' is not under version control.", path));
			}

			List<VersionHistoryItem> versions = new List<VersionHistoryItem>();
			versions.AddRange(DataManager.GetVersionHistory(obj).Values);

			return versions;
		}

		/// <summary>
		/// Validates whether a project name exists under a given path on the server.
		/// </summary>
		/// <param name="path">Path on a EKM server</param>
		/// <param name="projectName">The name of the project</param>
		/// <returns>True if the proect exists</returns>
		public bool ValidateProjectName(string path, string projectName)
		{
			if (IsWellFormedEkmPath(path) == false)
			{
				throw new Exception(Message.Format(@"The path '{0}' is not a valid EKM path.", path));
			}
			//Fix up MyData or SharedData if necessary
			path = GetActualPath(path);

			ModelObject obj = GetObject(path, true);
			if (obj == null)
			{
				throw new System.IO.DirectoryNotFoundException(Message.Format(@"No object was found at the path '{0}'.", path));
			}

			ModelObject projectFiles = obj.GetChild("__projectFiles__");
			if (projectFiles == null)
			{
				throw new System.IO.DirectoryNotFoundException(Message.Format(@"No object was found at the path '{0}'.", path + @"/__projectFiles__"));
			}

			// A project exists only if both parts are present under __projectFiles__, e.g. "Proj"
			// needs "Proj.wbpj" and "Proj_files".
			bool exists = ((projectFiles.HasChild(projectName + ".wbpj")) && (projectFiles.HasChild(projectName + "_files")));

			return exists;
		}

		/// <summary>
		/// Tests to see if the specified object or the EKM repository is writeable
		/// </summary>
		/// <param name="path">The relative file path in the EKM</param>
		/// <returns>True if object or repository is writeable</returns>
		public bool IsWriteable(string path)
		{
			if (IsWellFormedEkmPath(path) == false)
			{
				throw new Exception(Message.Format(@"The path '{0}' is not a valid EKM path.", path));
			}
			//Fix up MyData or SharedData if necessary
			path = GetActualPath(path);
			ModelObject obj = GetObject(path, true);
			if (obj == null)
			{
				return false;
			}
			else if (obj.IsFile())
			{
				// A file only needs "modify" permission. Its check-in state is not looked at here.
				if (obj.HasPermission("modify") == false)
				{
					return false;
				}
			}
			else
			{
				if (obj.HasPermission("create") == false)
				{
					return false;
				}
				CheckinStatus status = obj.GetCheckinStatus();
				// A folder checked out by anyone, or locked by another user, is not writeable. A
				// lock held by the current user is allowed.
				if (status == CheckinStatus.CHECKED_OUT_OTHERS || status == CheckinStatus.CHECKED_OUT_SELF || status == CheckinStatus.LOCKED_OTHERS)
				{
					return false;
				}
			}

			// Walks up the ancestors. Any RemoteFolder on the way makes the object read-only. The
			// walk stops at "/Repository" or at the top.
			while (obj.Parent != null)
			{
				// If the object is the root node
				if (obj.Path.Equals("/Repository"))
				{
					break;
				}

				if (obj.Spec.TypeName.Equals("RemoteFolder"))
				{
					return false;
				}

				obj = DataManager.FindById(obj.Parent.ArchiveId);
			}
			return true;
		}

		public bool IsRemote(ModelObject obj)
		{
			bool isRemote = false;
			// ContainsKey is checked first so a missing property gives null rather than a failed
			// lookup.
			Variant remote = obj.Properties.ContainsKey("remoteItemLocation") ?
				obj.GetProperty("remoteItemLocation") : null;
			if (remote != null)
			{
				string location = remote.GetString();
				// Only a non-empty location marks the object as remote.
				isRemote = (location != null) && (location.Length > 0);
			}

			// It's possible that the ModelObject is a member of a Remote Folder
			// but doesn't have the remote properties set because it was never directly
			// updated.
			if (!isRemote)
			{
				if (obj.IsContainer())
				{
					ModelSpec ms = obj.Spec;
					string typename = ms.TypeName;
					bool found = false;
					// Walks the spec inheritance chain through BaseTypeName, so a type derived
					// from RemoteFolder also counts as remote.
					while (typename != null && !found)
					{
						// check the modelspcec
						found = typename != null && typename.Equals("RemoteFolder");
						ms = (ms.BaseTypeName != null) ? DataManager.GetModelSpecs()[ms.BaseTypeName] : null;
						typename = (ms != null) ? ms.TypeName : null;
					}
					isRemote = found;
				}
			}

			return isRemote;
		}

		/// <summary>
		/// Test whether the specified object can be downloaded by the current user.
		/// </summary>
		/// <param name="obj">The container object to test</param>
		/// <returns>True if the object can be downloaded, false if not</returns>
		public static bool HasEffectiveDownloadPermission(ModelObject obj)
		{
			return (obj.HasPermission("download"));
		}

		/// <summary>
		/// Test whether the specified object can be checked out by the current user.
		/// </summary>
		/// <param name="obj">The container object to test</param>
		/// <returns>True if the object can be checked out, false if not</returns>
		public static bool HasCheckoutPermission(ModelObject obj)
		{
			// A user who already holds the checkout is allowed even without the "checkout"
			// permission.
			if (obj.IsCheckedOut(RepositoryModel.Instance.User))
			{
				return true;
			}

			return (obj.HasPermission("checkout"));
		}

		public bool HasUserModifyPermission(ModelObject obj)
		{
			bool ok = obj.HasPermission("modify");
			if (ok)
			{
				return true;
			}

			string userName = UserName;
			// In this case the file should be checkin out
			if (obj.IsUnderVersionControl() && !obj.IsCheckedOut(userName))
			{
				if (!HasCheckoutPermission(obj))
				{
					return false;
				}
				return true;
			}
			else if (!obj.IsLocked(userName))
			{
				return true;
			}
			return false;
		}

		public bool HasUserCreatePermission(ModelObject obj)
		{
			bool ok = obj.HasPermission("create");
			if (ok)
			{
				return true;
			}

			string userName = UserName;
			// In this case the file should be checkin out
			if (obj.IsUnderVersionControl() && !obj.IsCheckedOut(userName))
			{
				return true;
			}
			else if (!obj.IsLocked(userName))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Set alert subscriptions for a particular object
		/// </summary>
		/// <param name="obj">The object whose alert settings you want to change</param>
		/// <param name="settings">The user's requested settings</param>
		public void SetAlerts(ModelObject obj, RepositoryAlertSetting settings)
		{
			// Set up for check
			string path = obj.GetViewPath();
			Dictionary<string, int> subscriptions = GetAlertsDictionary();
			// This adds the entry for the path or overwrites it, so each path appears once.
			subscriptions[path] = settings.getSubscriptionValue();

			// Now we need to reset the entire list on the server, not
			// just one path
			foreach (KeyValuePair<string, int> item in subscriptions)
			{
				DataManager.UpdateSubscriptions(item.Key, item.Value);
			}
			_objectCache.Remove(path);
		}

		/// <summary>
		/// Get all alert settings for the particular user
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public RepositoryAlertSetting GetAlerts(string path)
		{
			path = GetActualPath(path);
			Dictionary<string, int> subscriptions = GetAlertsDictionary();
			RepositoryAlertSetting settings = new RepositoryAlertSetting();
			int flags = 0;
			//Replace any incorrect names for the predefined latest folder names
			path = PathUtils.FixUpPath(path, UserName, true);
			if (subscriptions.ContainsKey(path))
			{
				flags = subscriptions[path];
			}
			// flags is a bit set. Each alert kind is on when its bit is set.
			settings.SetReceiveModifiedAlerts((0 != (flags & RepositoryAlertSetting.PROPERTY_CHANGED)));
			settings.SetReceiveDownloadAlerts((0 != (flags & RepositoryAlertSetting.DOWNLOAD)));
			settings.SetReceiveLifecycleAlerts((0 != (flags & RepositoryAlertSetting.LIFECYCLE_CHANGED)));
			settings.SetReceiveVersionControlAlerts((0 != (flags & RepositoryAlertSetting.CHECKIN_CHECKOUT)));
			return settings;
		}

		private Dictionary<string, int> GetAlertsDictionary()
		{
			Dictionary<string, int> subscriptions = new Dictionary<string, int>();
			// The subscriptions are stored on the current user's emailsubscriber object, which
			// must exist or this throws.
			String path = @"/System/User Accounts/Users/" + RepositoryModel.Instance.User + @"/emailsubscriber";
			ModelObject obj = GetObject(path, true);
			if (obj == null)
			{
				throw new Exception(Message.Format(@"No object was found at the path '{0}'.", path));
			}

			// Now fillup alerts
			Variant variant = obj.Properties["subscriptions"];
			if (variant == null)
			{
				// A missing property is treated as having no subscriptions.
				variant = VariantFactory.CreateVariant(new List<string>());
			}

			for (int i = 0; i < variant.GetStringList().Count; i++)
			{
				string item = variant.GetStringList()[i];
				// Each entry has the form "path:flags", e.g. "/Data/My Data/x:5" gives the path
				// and 5. A non-numeric flag makes int.Parse throw, and a duplicate path makes Add
				// throw.
				string ipath = item.Split(':')[0];
				string flags = item.Split(':')[1];
				subscriptions.Add(ipath, int.Parse(flags));
			}
			return subscriptions;
		}

		/// <summary>
		/// Get the mail address of the currently logged in user
		/// </summary>
		/// <returns></returns>
		public string GetUserEmailAddress()
		{
			String path = @"/System/User Accounts/Users/" + RepositoryModel.Instance.User + @"/Profile";
			ModelObject obj = GetObject(path, true);
			if (obj == null)
			{
				throw new Exception(Message.Format(@"No object was found at the path '{0}'.", path));
			}
			// This throws when the profile has no "email" property.
			return obj.Properties["email"].ToString();
		}

		/// <summary>
		/// Set the email address of the currently logged in user
		/// </summary>
		/// <param name="emailAddress"></param>
		public void SetUserEmailAddress(string emailAddress)
		{
			String path = @"/System/User Accounts/Users/" + RepositoryModel.Instance.User + @"/Profile";
			ModelObject obj = GetObject(path, true);
			if (obj == null)
			{
				throw new Exception(Message.Format(@"No object was found at the path '{0}'.", path));
			}
			obj.SetUserProperty("email", VariantFactory.CreateVariant(emailAddress));
			// The local change is saved to the server before the cached copy is dropped.
			DataManager.UpdateModelObject(obj);
			_objectCache.Remove(obj.GetViewPath());
		}

		/// <summary>
		/// Gets the last modified date of the given object in LOCAL TIME.
		/// </summary>
		/// <param name="remoteFilePath">The remote file</param>
		/// <returns>The last modified date</returns>
		public DateTime GetLastModifiedDate(string remoteFilePath)
		{
			ModelObject obj = GetObject(remoteFilePath, true);
			if (obj == null)
			{
				throw new Exception(Message.Format(@"No file exists at path '{0}'.", remoteFilePath));
			}
			return GetLastModifiedDate(obj);
		}

		/// <summary>
		/// Gets the last modified date of a the model object
		/// </summary>
		/// <param name="obj">The model object</param>
		/// <returns>The last modified date in LOCAL TIME</returns>
		public DateTime GetLastModifiedDate(ModelObject obj)
		{
			return obj.GetModificationTime();
		}

		/// <summary>
		/// Gets the description of the file if there is one.
		/// </summary>
		/// <param name="remoteFilePath">path to remote file</param>
		/// <returns>description</returns>
		public string GetDescriptionProperty(string remoteFilePath)
		{
			remoteFilePath = GetActualPath(remoteFilePath);

			String description = "";
			// Every failure, including a missing object or property, is swallowed, and the method
			// then returns "".
			try
			{
				ModelObject obj = GetObject(remoteFilePath, true);
				if (obj == null)
				{
					throw new Exception(Message.Format(@"No file exists at path '{0}'.", remoteFilePath));
				}

				if (!obj.Properties.ContainsKey("description"))
				{
					description = "";
				}
				description = obj.Properties["description"].GetString();
			}
			catch (Exception)
			{
			}
			return description;
		}

		/// <summary>
		/// Converts the search type to the appropriate date
		/// type to search on.
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		private static string GetDateSearchType(int type)
		{
			// Creation Time
			if (type == 1)
			{
				return "creationTime";
			}
			// Modification Time
			else if (type == 2)
			{
				return "modificationTime";
			}
			// Content Modified Date
			else if (type == 3)
			{
				return "contentModificationTime";
			}

			return string.Empty;
		}

		/// <summary>
		/// Converts the search type to the appropriate user
		/// type to search on.
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		private static string GetUserSearchType(int type)
		{
			if (type == 1)
			{
				return "creator";
			}
			return "modifiedBy";
		}

		/// <summary>
		/// Searches the EKM for the given criteria.
		/// </summary>
		/// <param name="parentPath">Path to folder that will be searched</param>
		/// <param name="nameContains">String to search for in the name</param>
		/// <param name="contentContains">String to search for in the file properties of the archive file</param>
		/// <param name="earliestModifiedTime">
		/// Date value that marks the earliest date in which the file
		/// being searched for was modified on.
		/// </param>
		/// <param name="latestModifiedTime">
		/// Date value that marks the latest date in which the file
		/// being searched for was modified on.
		/// </param>
		/// <param name="dateSearchType">
		/// Can have the follow values:<br/>
		/// 0: Don't search by date<br/>
		/// 1: Search using 'creationTime'<br/>
		/// 2: Search using 'modificationTime'<br/>
		/// 3: Search using 'contentModificationTime'
		/// </param>
		/// <param name="userSearchType">
		/// Can have the follow values:<br/>
		/// 0: Don't search by user<br/>
		/// 1: Search by 'creator'<br/>
		/// any other value: Search by 'modifiedBy'
		/// </param>
		/// <param name="userId">
		/// String that is the name of the user you're
		/// searching by.
		/// </param>
		/// <param name="analysisType">Analysis type</param>
		/// <returns>List of path to remote archive files that match the given criteria</returns>
		public List<string> SearchForWbpzFiles(string parentPath, string nameContains, string contentContains,
			int dateSearchType, DateTime earliestModifiedTime, DateTime latestModifiedTime,
			int userSearchType, string userId, string analysisType)
		{
			parentPath = GetActualPath(parentPath ?? "");

			List<string> results = new List<string>();
			if (parentPath == null)
			{
				parentPath = "";
			}

			string fixedParentPath = PathUtils.FixUpPath(parentPath, UserName, true);
			// The result set
			Query query = new Query("WorkBenchProjectArchiveFile");
			QueryOperation op = new QueryOperation();
			op.SetAllowChildBasedSearch(false);
			op.SetAllowSubExpressionSearch(false);
			op.SetMatch(QueryMatch.ALL_CONDITIONS);

			List<QueryRow> rows = new List<QueryRow>();

			// Dates
			if (dateSearchType != 0 && earliestModifiedTime != DateTime.MinValue)
			{
				string type = GetDateSearchType(dateSearchType);
				// "g" gives the short date and time in the current culture, e.g. "3/14/2021 9:05
				// AM" in en-US, so seconds are not part of the bound.
				QueryRow row = query.CreateQueryRow(type, Condition.IsNotBefore, string.Format(@"{0:g}", earliestModifiedTime));
				rows.Add(row);
			}
			if (dateSearchType != 0 && latestModifiedTime != DateTime.MaxValue)
			{
				string type = GetDateSearchType(dateSearchType);
				QueryRow row = query.CreateQueryRow(type, Condition.IsNotAfter, string.Format(@"{0:g}", latestModifiedTime));
				rows.Add(row);
			}
			// User
			if (userSearchType != 0 && !string.IsNullOrEmpty(userId))
			{
				string type = GetUserSearchType(userSearchType);
				QueryRow row = query.CreateQueryRow(type, Condition.Is, userId);
				rows.Add(row);
			}
			// Analysis Type
			if (!string.IsNullOrEmpty(analysisType))
			{
				QueryRow row = query.CreateQueryRow("systemTypeNames", Condition.Matches, analysisType);
				rows.Add(row);
			}
			// Name
			if (!string.IsNullOrEmpty(nameContains))
			{
				// The name is wrapped in % wildcards, e.g. "pump" becomes "%pump%".
				QueryRow row = query.CreateQueryRow("name", Condition.Contains, (@"%" + nameContains + @"%"));
				rows.Add(row);
			}
			// We only want to look for wbpz archive file
			QueryRow typerow = query.CreateQueryRow("type", Condition.Matches, "WorkBenchProjectArchiveFile");
			rows.Add(typerow);

			op.SetRows(rows);
			query.SetOp(op);
			query.SetPath(fixedParentPath);

			System.Collections.Generic.HashSet<ModelObject> foundObjectsName = DataManager.FindByQuery(query);
			// Setup the return list
			if (string.IsNullOrEmpty(contentContains))
			{
				foreach (ModelObject obj in foundObjectsName)
				{
					// Check whether the object is already in the return list
					if (!results.Contains(obj.Path))
					{
						// The ".wbpz" extension is compared case-insensitively.
						if (obj.Path.ToLower().EndsWith(".wbpz"))
						{
							results.Add(obj.GetViewPath());
						}
					}
				}
			}
			else
			{
				// Look up file contents
				// We have to have two lists because contentContains is an OR search
				HashSet<string> foundObjectsNameList = new HashSet<string>();
				foreach (ModelObject obj in foundObjectsName)
				{
					// Check whether the object is already in the return list
					if (!results.Contains(obj.Path))
					{
						if (obj.Path.ToLower().EndsWith(".wbpz"))
						{
							foundObjectsNameList.Add(obj.GetViewPath());
						}
					}
				}

				// Let's search by the contents now
				// The result set
				query = new Query("Model");
				op = new QueryOperation();
				op.SetAllowChildBasedSearch(false);
				op.SetAllowSubExpressionSearch(false);
				op.SetMatch(QueryMatch.ALL_CONDITIONS);

				rows = new List<QueryRow>();

				// The content text is wrapped in * wildcards, e.g. "pump" becomes "*pump*", and
				// matched against any string property.
				QueryRow filerow = query.CreateQueryRow("advancedSearch.property.anyString", Condition.Matches, (@"*" + contentContains + @"*"));
				rows.Add(filerow);

				op.SetRows(rows);
				query.SetOp(op);
				query.SetPath(fixedParentPath);

				HashSet<ModelObject> foundObjectsContents = DataManager.FindByQuery(query);
				foreach (ModelObject obj in foundObjectsContents)
				{
					string foundPath = obj.GetViewPath();
					if ((foundObjectsNameList.Contains(foundPath)) && (!results.Contains(foundPath)))
					{
						if (obj.Path.ToLower().EndsWith(".wbpz"))
						{
							results.Add(foundPath);
						}
					}
				}
			}

			return results;
		}

		/// <summary>
		/// Searches the EKM for the given keyword.
		/// </summary>
		/// <param name="keyword">Keyword to search by</param>
		/// <param name="paths">Paths to folders that will be searched</param>
		/// <returns>List of path to remote archive files that match the given criteria</returns>
		public List<string> SearchForWbpzFilesByKeyword(string keyword, List<string> paths)
		{
			// Fix up paths
			List<string> fixedPaths = new List<string>();
			foreach (string path in paths)
			{
				fixedPaths.Add(GetActualPath(path));
			}

			List<string> results = new List<string>();

			// An empty or null keyword returns an empty list without a server call.
			if (string.IsNullOrEmpty(keyword))
			{
				return results;
			}

			// Surround the keyword with *'s
			string slike = @"*" + keyword + @"*";

			HashSet<ModelObject> objects = DataManager.FindByKeyword(slike, fixedPaths);

			// Filter out the objects by type
			foreach (ModelObject type in objects)
			{
				// The keyword search can return other types, so only project archive files are
				// kept.
				if (type.GetTypeName().Equals("WorkBenchProjectArchiveFile"))
				{
					results.Add(type.GetViewPath());
				}
			}

			// The results are sorted with the default string comparer of the current culture.
			results.Sort();
			return results;
		}

		/// <summary>
		/// Searches the EKM for the given saved search.
		/// </summary>
		/// <param name="isPublic">
		/// True if the saved search is public, false if it isn't
		/// </param>
		/// <param name="savedSearchName">Name of the saved search</param>
		/// <returns>List of path to remote archive files that match the given criteria</returns>
		public List<string> SearchForWbpzFilesBySavedSearch(bool isPublic, string savedSearchName)
		{
			List<string> results = new List<string>();

			// isPublic picks between the shared and the personal saved query of that name.
			HashSet<ModelObject> objects = DataManager.ExecuteSavedQuery(savedSearchName, isPublic);

			// Filter out the objects by type
			foreach (ModelObject type in objects)
			{
				if (type.GetTypeName().Equals("WorkBenchProjectArchiveFile"))
				{
					results.Add(type.GetViewPath());
				}
			}

			results.Sort();
			return results;
		}

		/// <summary>
		/// Checks whether the EKM Server exists based on the given URL.
		/// </summary>
		/// <param name="url">Url to the EKM Server</param>
		/// <returns>True if the server exists, false if it doesn't</returns>
		public static bool DoesEkmServerExist(string url)
		{
			try
			{
				if (!url.StartsWith("http://") && !url.StartsWith("https://"))
				{
					url = "http://" + url;
				}
				url += "/ekm";
				// Any exception, such as a null url, counts as "does not exist".
				bool good = DoesUrlExist(url);

				return good;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Checks whether a url exists.
		/// </summary>
		/// <param name="url">Url to check</param>
		/// <returns>True if the URL exists, false if it doesn't</returns>
		private static bool DoesUrlExist(string url)
		{
			HttpWebResponse response = null;

			try
			{
				HttpWebRequest webRequest = WebRequest.Create(url) as HttpWebRequest;
				// HEAD asks only for the status, not the body.
				webRequest.Method = "HEAD";
				response = webRequest.GetResponse() as HttpWebResponse;
				// Any status below 400 counts as reachable, including redirects.
				return ((int)response.StatusCode < 400);
			}
			catch (WebException ex)
			{
				// An HTTP error status like 404 gives false. A failure with no response, such as a
				// DNS error, throws here, and DoesEkmServerExist turns that into false.
				response = (HttpWebResponse)ex.Response;
				int statusCode = (int)response.StatusCode;
				return (statusCode < 400);
			}
			finally
			{
				if (response != null)
				{
					response.Close();
				}
			}
		}

		/// <summary>
		/// Checks if the given path starts with a '/' and ends with
		/// a '/' as well as contains no '\'s.
		/// </summary>
		/// <param name="path">Path to check</param>
		/// <returns>True if the path is valid, false if it isn't</returns>
		public static bool IsWellFormedEkmPath(string path)
		{
			// Examples: "/" and "/a/b" pass, while "a/b", "/a/" and "/a\b" fail. A null path
			// throws.
			if (!path.StartsWith(RootFolder))
			{
				return false;
			}
			if (!path.Equals(RootFolder) &&
				path.EndsWith(RootFolder))
			{
				return false;
			}
			Regex re = new Regex(@"[\\]");
			if (re.IsMatch(path))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns the the parent path from the given path.
		/// </summary>
		/// <param name="path">The original path</param>
		/// <returns>The parent path</returns>
		public static string GetParentPathFromPath(string path)
		{
			if (IsWellFormedEkmPath(path) == false)
			{
				throw new Exception(Message.Format(@"The path '{0}' is not a valid EKM path.", path));
			}
			// Example: "/a/b" gives "/a", and "/a" gives "/".
			int index = path.LastIndexOf(RootFolder);
			string parentPath = path.Substring(0, index);
			if (parentPath.Equals(string.Empty))
			{
				parentPath = RootFolder;
			}
			return parentPath;
		}

		/// <summary>
		/// Gets an object at the given location
		/// </summary>
		/// <param name="path">Relative path to the object being searched for</param>
		/// <returns>The object if it was found, null otherwise</returns>
		public ModelObject GetObject(string path)
		{
			return GetObject(path, false);
		}

		/// <summary>
		/// Gets an object at the given location
		/// </summary>
		/// <param name="path">Relative path to the object being searched for</param>
		/// <param name="refresh">True if data should be refreshed anyway</param>
		/// <returns>The object if it was found, null otherwise</returns>
		public ModelObject GetObject(string path, bool refresh)
		{
			//Fix up MyData or SharedData if necessary
			path = GetActualPath(path);

			// A lookup that fails or finds nothing returns null and leaves any earlier cached
			// entry for that path unchanged.
			if (refresh || !_objectCache.ContainsKey(path))
			{
				ModelObject obj = null;
				try
				{
					obj = DataManager.FindByPath(path);
				}
				catch
				{
					return null;
				}
				if (obj != null)
				{
					// Add to cache
					_objectCache[path] = obj;
				}
				else
				{
					return null;
				}
			}
			return _objectCache[path];
		}

		/// <summary>
		/// Gets the actual path in the EKM used by the EKM Java API
		/// </summary>
		/// <param name="path">The path to convert</param>
		/// <returns></returns>
		public static string GetActualPath(string path)
		{
			// The match is case-sensitive, e.g. "/My Data/x" becomes "/Data/My Data/x". Paths
			// already starting with "/Data" are left as they are.
			if (path.StartsWith("/My Data") || path.StartsWith("/Shared Data"))
			{
				return "/Data" + path;
			}
			return path;
		}

		/// <summary>
		/// Removes the data prefix from the specified path
		/// </summary>
		/// <param name="path">The path to convert</param>
		/// <returns></returns>
		public static string RemoveDataPrefix(string path)
		{
			// The match ignores case, e.g. "/Data/Shared Data/x" becomes "/Shared Data/x".
			if (path.ToLower().StartsWith(PathPrefix))
			{
				path = path.Remove(0, PathPrefix.Length);
			}
			return path;
		}

		public bool IsCheckinApplicable(ModelObject obj)
		{
			return (DataManager.IsCheckinApplicable(obj));
		}

		/// <summary>
		/// Gets the path in EKM format based on a combination
		/// of the server url and the workspace.
		/// </summary>
		/// <param name="server">Url to the server</param>
		/// <param name="workspace">
		/// Name of the workspace that will be mapped to
		/// a proective storage.
		/// </param>
		/// <returns>Pathname using EKM path format</returns>
		public static string GetPath(string server, string workspace)
		{
			if (string.IsNullOrEmpty(server))
			{
				return string.Empty;
			}
			if (string.IsNullOrEmpty(workspace))
			{
				workspace = "Default";
			}

			return server + @"/" + workspace;
		}

		/// <summary>
		/// Gets the path of an object within the EKM repository in EKM format
		/// </summary>
		/// <param name="server">
		/// Url of the server. This can't be null and has to be something like
		/// "http://127.0.0.1/ekm"
		/// </param>
		/// <param name="workspace">
		/// Name of the workspace that will be mapped to
		/// a proective storage.
		/// </param>
		/// <param name="file">The path to the file in the EKM repository</param>
		/// <returns>Pathname using EKM path format</returns>
		public static string GetPath(string server, string workspace, string file)
		{
			return GetPath(server, workspace) + file;
		}

		/// <summary>
		/// Tests whether the file saved locally is newer than the one saved in EKM
		/// </summary>
		/// <param name="latest">Modified date from the Archive</param>
		/// <param name="saved">Cached modified date of the last version saved to disk</param>
		/// <returns>True if latest is later than saved</returns>
		public static bool IsRepositoryFileNewer(DateTime latest, DateTime saved)
		{
			// Drops the sub-second part, e.g. 10:15:30.700 becomes 10:15:30, so a saved time
			// stored to the second does not look older. The result has Kind Unspecified.
			DateTime fixedTime = new DateTime(latest.Year, latest.Month, latest.Day, latest.Hour, latest.Minute, latest.Second);
			return fixedTime > saved;
		}
	}
}
