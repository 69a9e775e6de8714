/*
 * Manages the lifecycle of ACT extensions for the host application: startup, install and
 * uninstall, load and unload, reload, and saving per-context extension state. Initialize must run
 * first. It restores the HTML log, builds the ExtensionManager, scans an ordered list of extension
 * folders, resumes the project's extensions, and then loads the required, default and
 * environment-named extensions. Most other members reach through the ExtensionManager property,
 * and CleanUp sets it to null. Saved state travels as a BinaryFormatter stream: SaveAndGetSize
 * fills _internalArray, and GetSavedArray copies it out. User preferences are always read and
 * written through ProjectApplicationAPI.InternalCall.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interfaces;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Interop;
using Melmedex.ACT.WorkBench.Project;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.Components.Validation;
using Melmedex.Core.DataModel;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.HDF5ThreadSafety;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.Scripting;
using Melmedex.UI;
using Melmedex.UI.Dialogs;
using Melmedex.UI.Views;
using Melmedex.Utilities;
using Melmedex.Utilities.Archives;
using Melmedex.Utilities.Collections;
using Microsoft.Scripting.Hosting;
using Melmedex.ACT.WorkBench.Preferences;

namespace Melmedex.ACT.WorkBench
{

	public partial class NativeManager : Manager, ACT.Interop.IAAPManager, ACT.Core.IExtensionsPreferences
	{
		/// <summary>
		/// Holds the most recently constructed instance, because the constructor overwrites it each
		/// time.
		/// </summary>
		public static NativeManager DefaultManager = null;

    /// <summary>
    /// Shared by all instances and filled through AddDefaultExtensionFolder. It is read only inside
    /// Initialize when not in test mode, so a folder added afterwards takes effect at the next
    /// Initialize.
    /// </summary>
    private static System.Collections.Generic.List<string> _defaultFolders = new List<string>();

		private readonly Addin _addin;
		/// <summary>
		/// Entity type names, lower-cased once in the constructor. GetSimDataTypeCount and
		/// GetSimDataType expose them by position.
		/// </summary>
		private readonly List<string> _simDataTypes;
		private readonly ExtensionServices _extensionServices;
		/// <summary>
		/// Backing field for StopRequired. The progress methods return it when they publish an
		/// event instead of using ProgressObject.
		/// </summary>
		private bool _stopRequired;
		/// <summary>
		/// The last byte array produced by SaveToBuffer. GetSavedArray copies from it, so it stays
		/// null until a save has happened.
		/// </summary>
		protected byte[] _internalArray;
		private readonly Melmedex.ACT.Core.GZipHelper _helper = new Melmedex.ACT.Core.GZipHelper();
		/// <summary>
		/// Folders scanned for extensions, in the order Initialize adds them. AddExtensionFolders
		/// appends only folders not already present.
		/// </summary>
		private readonly List<string> _extensionFolders = new List<string>();
		/// <summary>
		/// Lock taken by the StopRequired setter. The getter reads the field without it.
		/// </summary>
		private readonly object _stopLock = new object();

		public override Melmedex.ACT.Core.ExtensionManager ExtensionManager { get; protected set; }

		/// <summary>
		/// When true, Initialize skips log setup, folder scanning and project resume, and
		/// CheckLicFeature always succeeds.
		/// </summary>
		private bool TestMode { get; set; }

		#region Constructors

		/// <summary>
		/// Registers this instance as DefaultManager. It creates the ExtensionServices object that
		/// every Get…Services method returns and caches the entity type names. No extension work
		/// happens until Initialize.
		/// </summary>
		public NativeManager( Addin addin, bool testMode = false )
		{
			DefaultManager = this;
			CleanUpInProgress = false;
			_addin = addin;
			TestMode = testMode;
	    _extensionServices = new ExtensionServices(this);
      _simDataTypes = AttributeHelper.GetEntityTypeNames().Select(name => name.ToLowerInvariant()).ToList();
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Sets up logging, builds the ExtensionManager and then, outside test mode, resumes the
		/// project. Extension failures are logged as warnings rather than thrown. If
		/// ExtensionManager.Initialization throws, the method returns immediately, and no folders
		/// are scanned and no context is updated.
		/// </summary>
		public void Initialize( IFullContext context )
		{
			string message;
			string resumedSave = null;
			if (!TestMode)
			{
				string globalDp = FileManager.GetGlobalDesignPointDirectoryName();
				string workingDir = context.Project.FileManager.GetGlobalAddinDirectoryPath(globalDp, "AdvancedAddinPackage", false);
				string logFileName = Path.Combine(workingDir, "log.html");
				// A previous log is reused only when the project has registered the file and it
				// also exists on disk.
				if ((GetRegisteredFileQuery.InvokeAndWait(context, logFileName) != null) && File.Exists(logFileName))
				{
					resumedSave = File.ReadAllText(logFileName);
				}

				// A log held by the addin replaces the one read from the file. It is cleared so it
				// is replayed only once.
				if (!String.IsNullOrEmpty(_addin.ReadLog))
				{
					resumedSave = _addin.ReadLog;
					_addin.ReadLog = null;
				}

        // The stream and formatter are replaced before the resumed log is written, so the earlier
        // session's content opens the new stream.
        Log.Stream = new SynchronizedLogStream();
				Log.Formatter = new HtmlLogFormatter();
			}

			// In test mode resumedSave stays null, so nothing is replayed.
			if (resumedSave != null)
			{
				Log.Stream.Write(resumedSave);
			}

			Log.LogSession();
			Log.WriteMessage("");
			Log.WriteMessage(Message.Format("Initialize ExtensionManager"));

			// A fresh manager is created on every call, replacing any previous one.
			ExtensionManager = new Melmedex.ACT.Core.ExtensionManager();
			try
			{
				ExtensionManager.Initialization(this, "");
			}
			catch (Exception e)
			{
				message = Message.Format("Can't initialize ExtensionManager.");
				Log.WriteError(message, e);
				return;
			}

      string projectEnvExtension = null;
			if (!TestMode)
			{
				// Folder order is: user data, then preference folders, then static defaults, then
				// the two install-root folders, and last the directory of the
				// ACT_Default_Extension file.
				_extensionFolders.Add(Path.Combine(ApplicationConfiguration.DefaultConfiguration.UserDataDirectoryPath, "ACT", "extensions"));
        ProjectApplicationAPI.InternalCall(() => _extensionFolders.AddRange(PreferenceHelper.AdditionalExtensionFolders));
        _extensionFolders.AddRange(_defaultFolders);

        _extensionFolders.Add(Path.Combine(ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableValue,
          "Addins", "ACT", "extensions"));

        _extensionFolders.Add(Path.Combine(ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableValue,
          "aisol", "WBAddins", "MechanicalExtensions"));

        // The variable names a file, not a folder. Blank values count as unset, and a path to a
        // missing file is cleared so the later load step is skipped.
        projectEnvExtension = Environment.GetEnvironmentVariable("ACT_Default_Extension");
        if (String.IsNullOrWhiteSpace(projectEnvExtension))
          projectEnvExtension = null;

        if (projectEnvExtension != null)
        {
          var noExt = new FileInfo(projectEnvExtension);
          if (noExt.Exists)
            _extensionFolders.Add(noExt.DirectoryName);
          else
            projectEnvExtension = null;
        }

				// Extension initialization typically involves model inspection, which is not thread safe, so wrap this code in an HDF5UseLock.
				using (HDF5UseLock.LockOnInstance())
				{
					// Each folder is scanned in list order while the HDF5 lock is held.
					_extensionFolders.ForEach(folder => ExtensionManager.InitializeExtensionsFromFolder(folder));
				}

				// Created after all folder scans, outside the lock.
				ExtensionManager.CreateInternalExtension();
			}

			message = Message.Format("List of running applications:\n");
			// Builds a log listing of context names and hands each context this manager.
			foreach (NativeApplicationContext ctx in Addin.Contexts.Values)
			{
				message += "  - " + ctx.Name + "\n";
				ctx.UpdateManager(this);
			}

			Log.WriteMessage(message);

			#region Resume Project

			if (!TestMode)
			{
				// The project keeps its extensions in an "extensions" folder under the
				// design-point ACT directory. The user-level default folder is created if missing,
				// so ResumeProject has a target.
				string temp = Addin.TempFolder;
				string globalDp = FileManager.GetGlobalDesignPointDirectoryName();
				string workDir = context.Project.FileManager.GetGlobalAddinDirectoryPath(globalDp, "ACT", false);
				string extensionsDir = Path.Combine(workDir, "extensions");

				string templateDir = Path.Combine(ApplicationConfiguration.DefaultConfiguration.UserDataDirectoryPath,
					"ACT");
				string defaultDir = Path.Combine(templateDir, "extensions");

				try
				{
					var di = new DirectoryInfo(defaultDir);
					if (!di.Exists)
					{
						di.Create();
					}

					// Extension loading typically involves model inspection, which is not thread safe,
					// so wrap this code in an HDF5UseLock.
					using (HDF5UseLock.LockOnInstance())
					{
						// A resume failure is only logged. The checks below still run against
						// whatever the collection now holds.
						ExtensionManager.ResumeProject(extensionsDir, defaultDir, temp);
					}
				}
				catch (Exception ex)
				{
					message = Message.Format("Can not resume project.");
					Log.WriteError(message, ex);
				}

				// Check if extensions saved in the project are loaded
				var extensions = ExtensionManager.ExtensionDefinitionCollection;

				string warningMessage = string.Empty;
				string warningDetails = string.Empty;
				string warningFull = string.Empty;

				// A lazy query, evaluated again by Any and by the foreach. A required identifier
				// counts as present when an equal or newer version is in the collection.
				var notLoadedIdentifiers = _addin.ExtensionsToLoad.Where(id => !extensions.ContainsEqualOrNewer(id, false));
				if (notLoadedIdentifiers.Any())
				{
					warningMessage = Message.Format("ACT Extensions could not be loaded.  You may encounter limited behavior if you proceed with project interaction.  Please see details for more information.");

					var details = new StringBuilder(Message.Format("The following required ACT extensions could not be found:"));
					details.AppendLine().AppendLine();
					foreach (var id in notLoadedIdentifiers)
						details.AppendLine($@"{id.Name} : {(string.IsNullOrEmpty(id.GUID) ? "(no guid provided)" : id.GUID)}");

					warningDetails = details.ToString();

					var full = new StringBuilder();
					full.AppendLine(warningMessage);
					full.AppendLine();
					full.AppendLine(warningDetails);

					warningFull = full.ToString();

					// A modal dialog appears only in interactive sessions without TESTBENCH_RUN
					// set. Otherwise the full text goes to a console logger.
					if (UIManager.IsRunningInteractively && string.IsNullOrEmpty(Environment.GetEnvironmentVariable("TESTBENCH_RUN")))
					{
						// We show the same message every time we open the workspace,
						// until it executes succesfully. Retry logic is needed because
						// it's possible that the project is loaded (not due to explicit
						// user actiion) while the workspace is still coming up. View
						// initialization involves synchronous operations that used to
						// run on the same thread as the Mechanical entry-point code.
						// Lately we have moved the ACT objects to separate threads, and
						// View initialization is still blocking.
						int tryCount = 0;
						// Only FrameworkBusyException is retried. After five of them tryCount
						// reaches 5 and the loop stops with no dialog shown. Any other exception
						// leaves Initialize.
						bool keepTrying = true;
						while (keepTrying)
						{
							try
							{
                UIManager.Instance.InvokeOperation("missingACTExtensions", () =>
                {
                  var dlg = new MessageDialog(
                    MessageType.Error,
                    "MELMEDEX ACT",
                    warningMessage,
                    warningDetails);
                  dlg.ShowDialog(UIManager.Instance.GetActiveWorkspace().FrameWindow.Window);
                }, true);
                keepTrying = false;
							}
							catch (FrameworkBusyException)
							{
								tryCount++;
								keepTrying = (tryCount != 5);
							}
						}
					}
					else
					{
						var cl = new ConsoleLogger();
						cl.Log(LogLevel.Error, warningFull);
					}

					// Logging and session publication happen whether or not a dialog was shown.
					Log.WriteWarning(warningFull);
					Melmedex.Core.Messaging.Session.PublishMessage(context, MessageType.Error, "Project Load", "ACT", warningMessage, warningDetails, null, MessageType.Error, null);
				}

				// Every identifier saved in the project is loaded. If no exact match exists but a
				// newer version does, a migration warning is issued first. If neither exists,
				// continue skips the load attempt as well.
				foreach (var id in _addin.ExtensionsToLoad)
				{
					var loaded = extensions.Contains(id, false, true);

					if (!loaded)
					{
						var equalNew = extensions.FindEqualOrNewer(id, false);

						if (equalNew == null)
							continue;

            // An identifier whose version string is "0.0" gets no migration notice but is still
            // loaded below.
            if (id.Version.AsString() != @"0.0" )
            {
              message = Message.Format("The {0} extension saved in this project will be upgraded" +
                                       " from version {1} to {2}.", id.Name,
                                         id.Version.AsString(), equalNew.Version.AsString()) + " " +
                        Message.Format("If you save the project, the change will be permanent." +
                                       " You can avoid it by closing the project, installing the older version, and reopening the project.");

              Log.WriteWarning(message);

              var dataModel = GetExtensionReader(equalNew).GetOriginalDataModel();

              // The event and the message box are raised only when the replacing extension's
              // original data model is not native. The log warning is written either way.
              if (!dataModel.IsNative)
              {
                var evt = new StandardMessageEvent(MessageType.Info, @"ACT_Info", @"ACT", message);
                context.EventManager.PublishAndWait(evt);

                if (UIManager.IsRunningInteractively)
                {
                  var title = Message.Format("Extension Migration");
                  Melmedex.UI.Toolkit.MessageBox.Show(null, message, title, Melmedex.UI.Toolkit.MessageBoxType.Information, Melmedex.UI.Toolkit.MessageBoxButtons.Ok);
                }
              }
            }
					}

					// Returns false without throwing on failure, so one missing extension does not
					// stop the others.
					LoadExtensionOrNewer(id);
				}
	      // Default extensions come from preferences. An entry no longer in the collection is
	      // removed from preferences, and one that is present but not loaded is loaded. Load
	      // failures are logged as warnings.
	      List<ACT.Interop.IDefinitionIdentifier> defaults = null;
	      ProjectApplicationAPI.InternalCall(() => defaults = PreferenceHelper.DefaultExtensions.ToList());
	      foreach (var identifier in defaults)
	      {
	        var loaded = extensions.Find(identifier, true, true);
	        if (loaded == null)
	        {
	          Action action = () => PreferenceHelper.RemoveDefaultExtension(identifier);
	          ProjectApplicationAPI.InternalCall(action);
	        } else if (loaded != null && !loaded.Loaded)
	        {
	          try
	          {
	            LoadExtension(loaded);
	          }
	          catch (Exception ex)
	          {
	            message = Message.Format("Unable to load default extension {0}.", loaded.Name);
	            Log.WriteWarning(message);
	            if (ex.InnerException != null) Log.WriteWarning(ex.InnerException.Message);
	          }
	        }
	      }
        // Load extensions flagged to load by default
				var loadedExtentions = ExtensionHelper.ExtensionDefinitions(ExtensionManager);
				var loadOnStart = loadedExtentions.Where(def => GetExtensionReader(def).GetOriginalDataModel().LoadAsDefault);
				foreach (var ext in loadOnStart)
				{
					if (!ext.Loaded)
					{
						try { LoadExtension(ext); }
						catch (Exception e)
						{
							message = Message.Format("Unable to load default extension {0}.", ext.Name);
							Log.WriteWarning(message);
							if (e.InnerException != null) Log.WriteWarning(e.InnerException.Message);
						}
					}
				}
			  // Loads the extension named by ACT_Default_Extension. The name is the file name
			  // minus its extension: "MyExt.xml" has Extension ".xml" of length 4, so Substring(0,
			  // 9 - 4) gives "MyExt". It is looked up as an "xml" extension with no version given.
			  if (projectEnvExtension != null)
			  {
			    var noExt = new FileInfo(projectEnvExtension);
			    var len = noExt.Extension.Length;
			    var name = noExt.Name.Substring(0, noExt.Name.Length - len);
          Log.WriteMessage(Message.Format("Load Extension {0} define by ACT_Default_Extension = {1}.", name,
							  projectEnvExtension));
				  var ext = extensions.Query(name, "xml", ExtensionHelper.VersionFromString(null), false, false);
			    if (ext != null && ! ext.Loaded)
			    {
              try
              {
                LoadExtension(ext);
              }
              catch (Exception ex)
              {
                message = Message.Format("Unable to load default extension {0}.", ext.Name);
                Log.WriteWarning(message);
                if (ex.InnerException != null) Log.WriteWarning(ex.InnerException.Message);
              }
			    }
          
        }
			}

			#endregion
		}

    /// <summary>
    /// Folders added here are picked up only by a later Initialize that is not in test mode.
    /// </summary>
    public static void AddDefaultExtensionFolder(string name)
    {
      _defaultFolders.Add(name);
    }

		/// <summary>
		/// Add default folder for extensions.
		/// </summary>
		/// <param name="folders">Extension folders.</param>
		public void AddExtensionFolders( IEnumerable<string> folders )
		{
			// ToList materializes the new folders before _extensionFolders changes. Only those
			// folders are scanned, and the required project extensions are then retried, since the
			// new folders may provide them.
			var needed = folders.Where(folder => !_extensionFolders.Contains(folder)).ToList();
			needed.ForEach(folder => ExtensionManager.InitializeExtensionsFromFolder(folder));
			_extensionFolders.AddRange(needed);

			foreach (var identifier in _addin.ExtensionsToLoad)
			{
				LoadExtensionOrNewer(identifier);
			}
		}

		/// <summary>
		/// Cleans up only the contexts that are NativeApplicationContext and then drops the
		/// ExtensionManager. Initialize has to run again before any extension operation.
		/// </summary>
		public void CleanUp()
		{
			foreach (var ctx in Addin.Contexts.Values.Where(ctx => ctx is NativeApplicationContext))
			{
				((NativeApplicationContext)ctx).CleanUp();
			}

			CleanUpInProgress = false;
			ExtensionManager = null;
		}

		public bool CleanUpInProgress { get; set; }

		/// <summary>
		/// Gets the loaded extensions.
		/// </summary>
		/// <value>The loaded extensions.</value>
		public IEnumerable<IExtensionDefinition> LoadedExtensions
		{
			// Re-queried on each enumeration, so it reflects the current load state.
			get { return ExtensionHelper.ExtensionDefinitions(ExtensionManager).Where(definition => definition.Loaded); }
		}

		public bool CheckLicFeature( int licId )
		{
			// Test mode bypasses the Validator entirely.
			return TestMode || Validator.Check(licId);
		}

		#region Contexts

		public override ReadOnlyDictionary<string, ApplicationContext> Contexts
		{
			// Wraps the addin's dictionary in a new read-only view on each access.
			get { return new ReadOnlyDictionary<string, ApplicationContext>(Addin.Contexts); }
		}

		public override void RegisterContext( ApplicationContext context )
		{
			Addin.RegisterContext(context);
		}

		#endregion

		/// <summary>
		/// Returns null when the context name is unknown or no reader exists for the definition.
		/// Otherwise the named context builds the extension from the reader.
		/// </summary>
		public IExtensionInternal CreateExtension( string context, IExtensionDefinition def )
		{
			if (!Contexts.ContainsKey(context))
			{
				return null;
			}
			ExtensionReader reader = GetExtensionReader(def);
			if (reader == null)
			{
				return null;
			}
			var ctx = Contexts[context];
			var extension = ctx.CreateExtension(reader);
			return extension;
		}

		/// <summary>
		/// Process stop requested on this integration.
		/// </summary>
		public bool StopRequired
		{
			get
			{
				return _stopRequired;
			}
			set
			{
				lock (_stopLock)
				{
					_stopRequired = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the progress object.
		/// </summary>
		/// <value>The progress component object.</value>
		public IProgressComponent ProgressObject { get; set; }

		/// <summary>
		/// Show a progress information.
		/// </summary>
		/// <param name="message">Message string to display.</param>
		/// <param name="pct">Percentage of progress.</param>
		/// <returns>True if Stop is Required</returns>
		public bool SendProgressInfo( string message, int pct )
		{
      // Non-interactive sessions report nothing and always return false, so a stop request is
      // never signalled there.
      if (!UIManager.IsRunningInteractively)
        return false;

      // With no progress component, an ACTProgressEvent is published with type "I". The return
      // value is then the StopRequired flag rather than a component answer.
      if (ProgressObject == null)
			{
				var evt = new StandardEvent("ACTProgressEvent", "MessageControl", "SendProgressInfo");
				evt.AddData("Message", message);
				evt.AddData("Pct", pct);
				evt.AddData("Type", @"I");
				UIManager.Instance.EventManager.Publish(evt);
				return StopRequired;
      }

      // With a component present, the component decides what is returned.
      return ProgressObject.UpdateProgress(message, pct, true, ProgressTypeMessage.Information);
    }

		/// <summary>
		/// Show a progress warning.
		/// </summary>
		/// <param name="message">Message string to display.</param>
		/// <param name="pct">Percentage of progress.</param>
		/// <returns>True if Stop is Required</returns>
		public bool SendProgressInfoW( string message, int pct )
		{
      // Same as SendProgressInfo, except the event type is "W" and the component message type is
      // Warning.
      if (!UIManager.IsRunningInteractively)
        return false;

      if (ProgressObject == null)
			{
				var evt = new StandardEvent("ACTProgressEvent", "MessageControl", "SendProgressInfo");
				evt.AddData("Message", message);
				evt.AddData("Pct", pct);
				evt.AddData("Type", @"W");
				UIManager.Instance.EventManager.Publish(evt);
				return StopRequired;
      }

      return ProgressObject.UpdateProgress(message, pct, true, ProgressTypeMessage.Warning);
    }

		/// <summary>
		/// Show a progress error.
		/// </summary>
		/// <param name="message">Message string to display.</param>
		/// <param name="pct">Percentage of progress.</param>
		/// <returns>True if Stop is Required</returns>
		public bool SendProgressInfoE( string message, int pct )
		{
      // Same as SendProgressInfo, except the event type is "E" and the component message type is
      // Error.
      if (!UIManager.IsRunningInteractively)
        return false;

      if (ProgressObject == null)
			{
				var evt = new StandardEvent("ACTProgressEvent", "MessageControl", "SendProgressInfo");
				evt.AddData("Message", message);
				evt.AddData("Pct", pct);
				evt.AddData("Type", @"E");
				UIManager.Instance.EventManager.Publish(evt);
				return StopRequired;
      }

      return ProgressObject.UpdateProgress(message, pct, true, ProgressTypeMessage.Error);
    }

		/// <summary>
		/// Show a progress finish.
		/// </summary>
		public void SendProgressFinish()
		{
			// Only clears the component, so later progress calls fall back to publishing events.
			ProgressObject = null;
		}

		public IGZipHelper GZipHelper() => _helper;

		/// <summary>
		/// For an unknown context it returns 0 and leaves _internalArray unchanged. Otherwise it
		/// saves into _internalArray and returns the byte count. The caller is expected to allocate
		/// that many bytes and then call GetSavedArray.
		/// </summary>
		public int SaveAndGetSize( string context )
		{
			if (!Addin.Contexts.ContainsKey(context))
			{
				return 0;
			}
			int size;
			byte[] buffer;
			SaveToBuffer(Addin.Contexts[context], out size, out buffer);
			return size;
		}

		public void GetSavedArray( IntPtr buffer )
		{
			// Copies the whole array, so the target must hold at least the size SaveAndGetSize
			// returned.
			Marshal.Copy(_internalArray, 0, buffer, _internalArray.Count());
		}

		/// <summary>
		/// Writes a -1 marker, format version 2, an entry count, and then a serialized identifier
		/// string and a byte array for each extension. The count is written only after all entries
		/// are collected, so an extension that throws SerializationException is left out and the
		/// count still matches. For example, with three extensions and one failing, the stream
		/// holds -1, 2, 2 and then two pairs. The result is also stored in _internalArray.
		/// </summary>
		public void SaveToBuffer( ApplicationContext appCtx, out int size, out byte[] buffer )
		{
			var formatter = new BinaryFormatter();
			formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;

			var memoryStream = new MemoryStream();
			try
			{
				formatter.Serialize(memoryStream, -1);
				formatter.Serialize(memoryStream, 2);
				var entries = new List<KeyValuePair<string, byte[]>>();
				foreach (Extension extension in appCtx.Extensions)
				{
					try
					{
						entries.Add(new KeyValuePair<string, byte[]>(extension.Identifier.Serialize(), extension.SaveToBuffer()));
					}
					catch (SerializationException ex)
					{
						Log.WriteError(Message.Format("Unable to save extension data."), ex);
					}
				}
				int cnt = entries.Count;
				formatter.Serialize(memoryStream, cnt);
				foreach (var entry in entries)
				{
					formatter.Serialize(memoryStream, entry.Key);
					formatter.Serialize(memoryStream, entry.Value);
				}
			}
			catch (SerializationException ex)
			{
				// If writing the stream itself fails, the partially written bytes are still
				// returned and stored.
				Log.WriteError(Message.Format("Unable to save extension data."), ex);
			}

			buffer = memoryStream.ToArray();
			memoryStream.Close();

			size = buffer.Length;

			_internalArray = buffer;
		}


		/// <summary>
		/// Reads both formats SaveToBuffer and older saves produce. A leading -1 means the version,
		/// count and byte-array payloads follow. Otherwise the first value is the count, the
		/// payloads are strings, and saveVersion stays 0. Unknown context names return without
		/// reading.
		/// </summary>
		public void LoadFromBuffer( string ctx, int size, byte[] buffer )
		{
			if (!Addin.Contexts.ContainsKey(ctx))
			{
				return;
			}
			ApplicationContext context = Addin.Contexts[ctx];

			var memoryStream = new MemoryStream(buffer);

			// The manager is passed as the streaming context's additional state, available to
			// objects during deserialization.
			var context2 = new StreamingContext(StreamingContextStates.All, this);

			var formatter = new BinaryFormatter(null, context2);
			formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;

			// The ActSerializationBinder is assigned as the formatter's Binder, which resolves
			// type names during deserialization.
			formatter.Binder = new ActSerializationBinder();

			try
			{
				bool useBuffer = false;
				int saveVersion = 0;

				int cmp = (int) formatter.Deserialize(memoryStream);
				if (cmp == -1)
				{
					saveVersion = (int) formatter.Deserialize(memoryStream);
					cmp = (int) formatter.Deserialize(memoryStream);
					useBuffer = true;
				}

				for (int i = 0; i < cmp; ++i)
				{
					var serialId = (string) formatter.Deserialize(memoryStream);
					DefinitionIdentifier id = null;
					// Saves below version 2 stored a plain name rather than a serialized
					// identifier.
					if (saveVersion < 2)
					{
						id = new DefinitionIdentifier();
						id.InitializeFromName(serialId);
					}
					else
					{
						id = new DefinitionIdentifier();
						id.Deserialize(serialId);
					}

					// The first extension in the context that is equal to or newer than the saved
					// identifier receives the data.
					Extension extension = context.Extensions.FirstOrDefault(ext => ext.Identifier.IsEqualOrNewer(id, false));
					if (!useBuffer)
					{
						// In the string format, data for an extension that is not present is read
						// and dropped so the stream stays aligned.
						var serialBuffer = (string) formatter.Deserialize(memoryStream);
						if (extension != null)
						{
							extension.LoadFromString(serialBuffer);
						}
					}
					else
					{
						var serialBuffer = (byte[]) formatter.Deserialize(memoryStream);
						if (extension != null)
						{
							extension.LoadFromBuffer(serialBuffer);
						}
						else
						{
							// In the byte format, unmatched data is kept on the context under its
							// identifier instead of being dropped.
							context.AddNotLoadedBuffer(id, serialBuffer);
						}
					}
				}
			}
			catch (SerializationException ex)
			{
				Log.WriteError(Message.Format("Unable to load extension data."), ex);
			}

			memoryStream.Close();
		}

		/// <summary>
		/// The ACT database always lives as act.dat in the active design point directory.
		/// </summary>
		public string GetACTFileName( IQueryContext context )
		{
			string dpDir = context.Project.FileManager.GetActiveDesignPointDirectoryPath();
			return Path.Combine(dpDir, @"act.dat");
		}

		public string GetACTFileName()
		{
			return GetACTFileName(CurrentContext.AsQueryContext);
		}

		public string GetWBVersion()
		{
			return ApplicationConfiguration.DefaultConfiguration.VersionInfo.DottedVersionString;
		}

		public string GetTempFileName()
		{
			return ApplicationConfiguration.DefaultConfiguration.GetTempFileName();
		}

		public void DatabaseSaved( string filename )
		{
			DatabaseSaved(filename, CurrentContext.AsCommandContext);
		}


		/// <summary>
		/// Moves the saved file into place as act.dat. When act.dat already exists, it is first
		/// moved to backup and deleted if still present. Only when act.dat is new is it registered
		/// with the project as an ACTDatabase file.
		/// </summary>
		public void DatabaseSaved( string filename, IProtectedContext context )
		{
			string actName = GetACTFileName(context);
			if (File.Exists(actName))
			{
				context.Project.FileManager.MoveFileToBackup(actName);
				if (File.Exists(actName))
				{
					File.Delete(actName);
				}
				File.Move(filename, actName);
			}
			else
			{
				File.Move(filename, actName);
				DataReference dr = GetFileTypeQuery.InvokeAndWait(context, @"ACTDatabase");
				RegisterFileCommand.InvokeAndWait(context, actName, null, dr);
			}
		}

		/// <summary>
		/// Returns false when the folder is missing or the definition clashes with one already in
		/// the collection. Here valid marks a clash, and a clash produces the false result.
		/// Definitions with a GUID clash only with others that have one, compared with IsEqual(…,
		/// true, true). Definitions without a usable GUID are compared the same way against all
		/// definitions.
		/// </summary>
		public bool CheckDefinition( IExtensionDefinition definition )
		{
			var valid = false;

			if (!Directory.Exists(definition.Folder))
			{
				var message = Message.Format("Extension {0} is not properly installed.", definition.Name);
				Log.WriteError(message);
				return false;
			}

			IEnumerable<IExtensionDefinition> loadedExtensions = ExtensionHelper.ExtensionDefinitions(ExtensionManager);
			if (definition.HasGuidTag)
			{
				if (definition.Identifier.HasGUID)
				{
					List<IExtensionDefinition> sameIdentifier =
						loadedExtensions
							.Where(other => other.Identifier.HasGUID)
							.Where(other => other.Identifier.IsEqual(definition.Identifier, true, true))
							.ToList();
					if (sameIdentifier.Any())
					{
						var names = sameIdentifier.Select(def => def.Name).Join(@", ");
						var message = Message.Format("The following extensions have the same GUID: {0}, {1}.",
							definition.Name, names);
						Log.WriteError(message);
						valid = true;
					}
				}
				else
				{
					var message = Message.Format("Invalid GUID format for the extension {0}.", definition.Name);
					Log.WriteWarning(message);
					IExtensionDefinition loaded = loadedExtensions.FirstOrDefault(other => other.Identifier.IsEqual(definition.Identifier, true, true));
					if (loaded != null)
					{
						message = Message.Format("The extension {0} is already defined.", definition.Name);
						Log.WriteError(message);
						valid = true;
					}
				}
			}
			else
			{
				var message = Message.Format("The GUID tag is not defined for the extension {0}.", definition.Name);
				Log.WriteWarning(message);
				IExtensionDefinition loaded = loadedExtensions.FirstOrDefault(other => other.Identifier.IsEqual(definition.Identifier, true, true));
				if (loaded != null)
				{
					message = Message.Format("The extension {0} is already defined.", definition.Name);
					Log.WriteError(message);
					valid = true;
				}
			}

			if (valid)
			{
				var message = Message.Format("The extension {0} can not be loaded.", definition.Name);
				Log.WriteError(message);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Verify the validity of the extension's name.
		/// </summary>
		/// <param name="name">The name of the extension.</param>
		public void CheckExtensionName( string name )
		{
			// Only logs one warning for each excluded character found. The name is not changed
			// here and nothing is returned.
			var exclude = new[] {
				':', '@', '|', ';', '<', '>', '"', '\'', '%', '&'};
			foreach (char t in exclude)
			{
				if (name.Contains(t))
				{
					string message = Message.Format("The extension name '{0}' contains the invalid character '{1}'. It will be replaced by '_'.",
						name, t);
					Log.WriteWarning(message);
				}
			}
		}

		/// <summary>
		/// Verify the XML script syntax.
		/// </summary>
		/// <param name="filename">The name of the XML script.</param>
		public void CheckXMLSyntax( string filename )
		{
			var doc = new XmlDocument();
			// With no resolver, external resources referenced by the file are not fetched while
			// loading.
			doc.XmlResolver = null;
			try
			{
				doc.Load(filename);
			}
			catch (Exception ex)
			{
				var message = Message.Format("An error has been detected in the following xml file: {0}", filename);
				Log.WriteError(message);
				Log.WriteError(ex.Message);
				// The error is logged and then rethrown with the original stack, so callers still
				// see the parse failure.
				throw;
			}
		}

		public int GetSimDataTypeCount()
		{
			return _simDataTypes.Count;
		}

		public string GetSimDataType( int index )
		{
			// No bounds check, so an index outside 0..count-1 throws from the list indexer.
			return _simDataTypes[index];
		}

		/// <summary>
		/// Load the extension that implements the extension identifier passed in argument.
		/// </summary>
		/// <param name="identifier">The identifier of the extension to load.</param>
		/// <returns>True if the extension has been found.</returns>
		internal bool LoadExtensionOrNewer(IDefinitionIdentifier identifier)
		{
			bool found = false;

			IExtensionDefinitionCollection extensions = ExtensionManager.ExtensionDefinitionCollection;
			IExtensionDefinition identified = extensions.FindEqualOrNewer(identifier, false);
			if (identified != null && !identified.Loaded)
			{
				try
				{
					LoadExtension(identified);
				}
				catch (Exception ex)
				{
					Log.WriteError(ex);
					return false;
				}
				found = identified.Loaded || identified.Locked;
			}

			return found;
		}

		/// <summary>
		/// Loads one definition into the ExtensionManager and then into every context. A null
		/// definition is ignored. Every failure is rethrown wrapped in a message naming the
		/// extension, so the specific reason is nested one or two levels down in InnerException.
		/// </summary>
		public void LoadExtension( IExtensionDefinition definition )
		{
			if (definition == null) return;

			try
			{
				IEnumerable<IExtensionDefinition> loaded = ExtensionHelper.ExtensionDefinitions(ExtensionManager).Where(def => def.Loaded);
				// IsEqual(…, false, false) is looser than the GUID-aware comparisons used
				// elsewhere. Any loaded match stops the load.
				IEnumerable<IExtensionDefinition> same = loaded.Where(def => def.Identifier.IsEqual(definition.Identifier, false, false));

				if (same.Any())
				{
					string message = Message.Format("The extension {0} is already loaded.", definition.Name);
					throw new Exception(message);
				}

				if (!definition.HasCapabilities())
				{
					string message = Message.Format("Licenses are missing for extension {0}.", definition.Name);
					throw new Exception(message);
				}

				try
				{
					ExtensionManager.LoadExtension(definition);
				}
				catch (Exception ex)
				{
					string message = Message.Format("Unable to load extension {0}. Look at the log for more details.", definition.Name);
					throw new Exception(message, ex);
				}

				foreach (ApplicationContext ctx in Addin.Contexts.Values)
				{
					ctx.LoadExtension(definition);
				}

				// Being Locked counts as success as well as being Loaded.
				if (!definition.Loaded && !definition.Locked)
				{
					string message = Message.Format("Unable to load extension {0}.", definition.Name);
					throw new Exception(message);
				}

				// Notifies the UI only when interactive and the event manager exists and is not
				// suspended. A view refresh follows so displays pick up the new extension.
				if (UIManager.IsRunningInteractively && (UIManager.Instance.EventManager != null) &&
						!((EventManager) UIManager.Instance.EventManager).Suspended)
				{
					var evt = new StandardEvent("ExtensionLoaded", "MessageControl", "ACT");
					UIManager.Instance.EventManager.Publish(evt);
					UIManager.Instance.UIEventSource.OnViewRefreshed(new ViewEventArgs(null));
				}
			}
			catch (Exception ex)
			{
				string message = Message.Format("An error occurred during loading the {0} extension.", definition.Name);
				throw new Exception(message, ex);
			}
		}

		/// <summary>
		/// Contexts drop the extension before the ExtensionManager unloads its definition.
		/// </summary>
		public void UnloadExtension( IExtensionDefinition definition )
		{
			if (definition == null) return;

			foreach (ApplicationContext ctx in Addin.Contexts.Values)
			{
				ctx.UnloadExtension(definition.Identifier);
			}

			ExtensionManager.UnLoadExtension(definition);

			Log.WriteMessage(Message.Format("Extension {0} unloaded.", definition.Name));

			if (UIManager.IsRunningInteractively && (UIManager.Instance.EventManager != null) &&
					!((EventManager) UIManager.Instance.EventManager).Suspended)
			{
				var evt = new StandardEvent("ExtensionUnloaded", "MessageControl", "ACT");
				UIManager.Instance.EventManager.Publish(evt);
			}
		}

		/// <summary>
		/// Saves each context's state, unloads every loaded extension from every context, rereads
		/// the definitions, loads again those still marked Loaded, and restores each context's
		/// saved state. The restore has to come after the reload so the state lands in the new
		/// extension instances.
		/// </summary>
		public void ReloadExtensions()
		{
			// Save all contexts
			var memory = new Dictionary<ApplicationContext, byte[]>();
			foreach (ApplicationContext ctx in Addin.Contexts.Values)
			{
				byte[] content = ctx.SaveToArray();
				memory.Add(ctx, content);
			}

			IEnumerable<IExtensionDefinition> loaded = ExtensionHelper.ExtensionDefinitions(ExtensionManager).Where(ext => ext.Loaded);
			foreach (IExtensionDefinition ext in loaded)
			{
				foreach (ApplicationContext ctx in Addin.Contexts.Values)
				{
					ctx.UnloadExtension(ext.Identifier);
				}
			}

			ExtensionManager.ReloadExtensionsDefinitions();

			loaded = ExtensionHelper.ExtensionDefinitions(ExtensionManager).Where(ext => ext.Loaded);
			foreach (IExtensionDefinition ext in loaded)
			{
				foreach (ApplicationContext ctx in Addin.Contexts.Values)
				{
					ctx.LoadExtension(ext);
				}
			}

			// Finally, load back contexts
			foreach (ApplicationContext ctx in Addin.Contexts.Values)
			{
				ctx.LoadFromArray(memory[ctx]);
				ctx.FireExtensionsReloaded();
			}
		}

		/// <summary>
		/// Refuses loaded extensions by throwing. The preference entry is removed before any files
		/// are deleted, so it is gone even if deletion then fails. The collection entry is removed
		/// only after the file and the folder tree are deleted.
		/// </summary>
		public OperationResult UninstallExtension( IExtensionDefinition definition, bool force = false )
		{
			string message;
			if (definition.Loaded)
			{
				message = Message.Format("Unable to uninstall loaded extension.");
				Log.WriteError(message);
				throw new Exception(message);
			}

			string dir = definition.Folder;

			message = Message.Format("Uninstall extension {0}...", definition.Name);
			Log.WriteMessage(message);

			// Remove the entry from user preferences
      ProjectApplicationAPI.InternalCall(() => PreferenceHelper.RemoveDefaultExtension(definition.Identifier));

			try
			{
				message = Message.Format("Removing file '{0}'", definition.Filename);
				Log.WriteMessage(message);
				File.Delete(definition.Filename);

				message = Message.Format("Removing directory '{0}'", dir);
				Log.WriteMessage(message);
				Directory.Delete(dir, true);
			}
			catch (Exception ex)
			{
				message = Message.Format("An error occurred during the uninstall process.");
				Log.WriteError(message, ex);
				throw new Exception(message, ex);
			}

			ExtensionManager.ExtensionDefinitionCollection.RemoveFromId(definition.Identifier);

			return OperationResult.Success;
		}


		/// <summary>
		/// LastOperationResult stays Abort unless the method reaches the end. Any failure throws
		/// instead of returning a result. An installed extension with the same identifier is
		/// uninstalled first, and the copy gets a free name. For example, Ext.xml into D becomes
		/// D\Ext.xml with folder D\Ext, or D\Ext1.xml and D\Ext1 when D\Ext.xml or D\Ext already
		/// exists.
		/// </summary>
		public OperationResult InstallExtension( string installDirectory, string filename, bool binary, bool force, out IExtensionDefinition definition )
		{
			LastOperationResult = OperationResult.Abort;

			IExtensionDefinitionCollection extensions = ExtensionManager.ExtensionDefinitionCollection;

			var msgInstall = Message.Format("Install");

			definition = ExtensionManager.ReadExtensionFile(filename);
			if (definition == null)
			{
				// A reader error message takes precedence over the generic invalid-file message.
				if (LastReaderError != null)
				{
					throw new Exception(LastReaderError);
				}

				var msg = Message.Format("Invalid extension file {0}. This can occur when an extension built with a newer version of MELMEDEX Workbench is installed.", filename);
				Log.WriteError(msg);
				throw new Exception(msg);
			}

			// Verify the built version of the extension
			Version extensionVersion = string.IsNullOrEmpty(definition.WBVersion) ? new Version(14, 0) : new Version(definition.WBVersion);
			var wbVersion = new Version(GetWBVersion());
			if (extensionVersion < wbVersion)
			{
				var message = Message.Format("The {0} extension was built with an older version of MELMEDEX Workbench. Please use this extension carrefully. If unexpected behavior occured, you should rebuild the extension with the current version.", definition.Name);
				Log.WriteWarning(message);
			}

			IExtensionDefinition extension = extensions.Find(definition.Identifier, true, true);
			if (extension != null)
			{
				UninstallExtension(extension, true);
			}

			var fi = new FileInfo(filename);
			string fileExtension = fi.Extension;

			string proposedName = Path.Combine(installDirectory, Path.GetFileNameWithoutExtension(fi.Name));
			string targetFolder = proposedName;
			int index = 0;

			while (File.Exists(targetFolder + fileExtension) || Directory.Exists(targetFolder))
			{
				index++;
				targetFolder = proposedName + index.ToString();
			}

			string targetName = targetFolder + fileExtension;
			string absoluteFolderPath = targetFolder;

			Log.WriteMessage(Message.Format("Install {0} extension...", definition.Name));
			try
			{
				var di = new DirectoryInfo(installDirectory);
				if (!di.Exists)
				{
					di.Create();
				}

				FileSystem.CopyFile(filename, targetName, DuplicateFileResolvePolicy.Overwrite);
				if (binary)
				{
					// A binary extension is extracted into the target folder. If extraction
					// created a subfolder, the first one is merged up into the target folder.
					ExtensionManager.ExtractBinaryExtension(filename, absoluteFolderPath);
					var dinew = new DirectoryInfo(absoluteFolderPath);
					if (!dinew.Exists)
					{
						dinew.Create();
					}

					DirectoryInfo child = dinew.EnumerateDirectories().FirstOrDefault();
					if (child != null)
					{
						FileSystem.MoveOrCopyDirectory(child, dinew, true, DuplicateFileResolvePolicy.Overwrite);
					}

					ExtensionManager.AddExtensionFromFile(targetName);
				}
				else
				{
					// A non-binary extension has its source folder copied next to the copied
					// definition file.
					FileSystem.CopyDirectory(definition.Folder, absoluteFolderPath, true, DuplicateFileResolvePolicy.Overwrite);
					ExtensionManager.AddExtensionFromFile(targetName);
				}
			}
			catch (Exception ex)
			{
				string message = Message.Format("An error occurred during the install process.");
				Log.WriteError(message, ex);
				throw new Exception(message, ex);
			}

			LastOperationResult = OperationResult.Success;
			return OperationResult.Success;
		}

		public OperationResult LastOperationResult { get; private set; }

		/// <summary>
		/// Extracts the archive into a new temp folder and installs each top-level .xml entry (no
		/// "/" in its name) as a non-binary extension. The temp folder is removed even when an
		/// install throws, and that exception still reaches the caller.
		/// </summary>
		public OperationResult InstallZipExtensions( string installDirectory, string filename, bool force )
		{
			var tempDir = Path.Combine(ApplicationConfiguration.DefaultConfiguration.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(tempDir);
			try
			{
				var extractor = new ZipUnarchiver();
				extractor.ArchiveFile = new FileInfo(filename);
				extractor.DestinationDirectory = new DirectoryInfo(tempDir);

				IEnumerable<string> contents =
					extractor.ListArchiveContents().Where(name => !name.Contains(@"/")).Where(name => name.EndsWith(@".xml"));
				extractor.Extract();
				foreach (string file in contents)
				{
					string jsonFile = Path.Combine(tempDir, file);
					IExtensionDefinition dummy;
					InstallExtension(installDirectory, jsonFile, false, force, out dummy);
				}
			}
			finally
			{
				Directory.Delete(tempDir, true);
			}

			return OperationResult.Success;
		}

		/// <summary>
		/// Any exception from the install is turned into false.
		/// </summary>
		public bool InstallBinaryExtension( string installDirectory, string filename )
		{
			OperationResult result;
			try
			{
				IExtensionDefinition definition;
				result = InstallExtension(installDirectory, filename, true, true, out definition);
			}
			catch
			{
				return false;
			}

			return result == OperationResult.Success;
		}

		/// <summary>
		/// Picks the debug or release engine. The per-context install library folder is added only
		/// while no module of that kind has been created yet, tracked by _debugEngine and
		/// _releaseEngine. The caller's search paths are added on every call.
		/// </summary>
		public override ScriptScope CreateScriptModule( ApplicationContext context, string name, bool debug, IEnumerable<string> searchPaths )
		{
			IScriptingEngine engine = null;
			bool init = false;
			if (debug)
			{
				engine = ScriptingEngineFactory.GetDebugScriptingEngine();
				if (_debugEngine == null)
				{
					init = true;
				}
			}
			else
			{
				engine = ScriptingEngineFactory.GetReleaseScriptingEngine();
				if (_releaseEngine == null)
				{
					init = true;
				}
			}

			if (init)
			{
				string dirInstall = ACTAppConfiguration.ACTInstallFolder;
				engine.AddLibraryDirectory(Path.Combine(dirInstall, "libraries", context.Name));
			}

			foreach (string path in searchPaths)
			{
				engine.AddLibraryDirectory(path);
			}

			// Recording the engine of the created scope is what stops the install library folder
			// from being added again.
			ScriptScope scope = (engine as IModuleCreator).CreateModule(name);
			if (debug)
			{
				_debugEngine = scope.Engine;
			}
			else
			{
				_releaseEngine = scope.Engine;
			}

			return scope;
		}

		/// <summary>
		/// The load, install, build, reload and debug services are all the same ExtensionServices
		/// instance.
		/// </summary>
		public override ILoadUnloadExtensions GetLoadServices()
		{
			return _extensionServices;
		}

		public override IInstallUninstallExtensions GetInstallServices()
		{
			return _extensionServices;
		}

		public override IBuildBinaryExtensions GetBuildServices()
		{
			return _extensionServices;
		}

		public override IReloadExtensions GetReloadServices()
		{
			return _extensionServices;
		}

		/// <summary>
		/// Checks whether debug is enabled. Extensions require this information to determine if debug is enabled.
		/// </summary>
		/// <returns>An object implementing the service, or null if the service isn't available.</returns>
		public override IIsInDebug GetDebugServices()
		{
			return _extensionServices;
		}

		/// <summary>
		/// Each preference accessor runs PreferenceHelper inside ProjectApplicationAPI.InternalCall
		/// and returns the value its lambda captured.
		/// </summary>
		public IEnumerable<IDefinitionIdentifier> GetDefaultExtensions()
		{
			IEnumerable<IDefinitionIdentifier> ret = null;
			ProjectApplicationAPI.InternalCall(() => ret = PreferenceHelper.DefaultExtensions);
			return ret;
		}

		public bool AddDefaultExtension(IDefinitionIdentifier identifier)
		{
			bool ret = false;
			ProjectApplicationAPI.InternalCall(() => ret = PreferenceHelper.AddDefaultExtension(identifier));
			return ret;
		}

		public bool RemoveDefaultExtension(IDefinitionIdentifier identifier)
		{
			bool ret = false;
			ProjectApplicationAPI.InternalCall(() => ret = PreferenceHelper.RemoveDefaultExtension(identifier));
			return ret;
		}

		public bool IsDefault(IDefinitionIdentifier identifier)
		{
			bool ret = false;
			ProjectApplicationAPI.InternalCall(() => ret = PreferenceHelper.IsDefault(identifier));
			return ret;
		}

    public IEnumerable<string> GetAdditionalExtensionFolders()
    {
      IEnumerable<string> ret = null;
      ProjectApplicationAPI.InternalCall(() => ret = PreferenceHelper.GetAdditionalExtensionFolders(null, false));
      return ret;
    }

    public void SetAdditionalExtensionFolders(IEnumerable<string> folders)
    {
      ProjectApplicationAPI.InternalCall(() => PreferenceHelper.SetAdditionalExtensionFolders(folders));
    }

    public bool GetDebugModeStatus()
    {
      bool res = false;
      ProjectApplicationAPI.InternalCall(() => res = PreferenceHelper.IsInDebugMode());
      return res;
    }

    public void SetDebugModeStatus(bool b)
    {
      ProjectApplicationAPI.InternalCall(() => PreferenceHelper.SetDebugMode(b));
    }

    /// <summary>
    /// The manager itself implements IExtensionsPreferences, so it serves as the preference
    /// service.
    /// </summary>
    public override IExtensionsPreferences GetPreferenceService()
    {
      return this;
    }

    public override ACT.Interfaces.Common.IJournalRecorder GetJournalRecorder() => _addin.JournalRecorder;

		#endregion

	}

}
