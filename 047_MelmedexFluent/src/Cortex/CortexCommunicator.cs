using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml;
using Melmedex.Addins.Infrastructure.Threading;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Fluent.Common;
using Melmedex.Utilities;

namespace Melmedex.Fluent.Cortex
{
	public abstract class CortexCommunicator : IEventObserver
	{
		#region Fields
		private	Socket	_client				  = null;
		private Socket	_errSocket			  = null;
		private Stack<string> _replyMessages	= new Stack<string> ( );
		private Stack <AutoResetEvent> _replyEvents = new Stack<AutoResetEvent>();

		private ThreadWrapper _cortexListenerThread	= null;
		private ThreadWrapper _connectionAcceptThread	= null;
		private DataReference _associatedApp;
		private IFullContext _callbackContext;
		private IFullContext _parentContext;
		private bool _weHaveWBUILock = false;
		private bool _acleAvailable = false;
		private bool _isBatchMode = false;
		private int _fluentLockCount = 0;
		private CommunicatorMode _connectionMode;
		private StreamWriter _pendingJournalWriter = null;
		private  string _pendingJournalPath = string.Empty;
		private CortexLaunchInfo _launchInfo = null;
		private Dictionary<string,List<Int32>> _processMap = null;
		private int _cortexPID;
		private string _schedulerJobID;
		private string _schedulerName;
		private string _cortexMachineName;
		private string _parallelMonitorHost;
		private int _parallelMonitorPort;
		private ManualResetEvent _cortexExitEvent;
		private AutoResetEvent _fluentReadyEvent;
		private bool _connectionValid;
		private int _editorBusyStack = 0;
		private bool _isModalDialogOpen;
		private static Mutex starting_mutex = new Mutex();

		#endregion

		#region Abstract Functions
		protected abstract string _GetExitCommand();
		protected abstract string _GetExecutableName();
		#endregion

		#region Properties
		/// <summary>
		/// Property    : IsModalDialogOpen
		/// Description : Returns true when while a modal dialog box is open in Fluent
		/// </summary>
		/// <value> boolean </value>
		public bool IsModalDialogOpen
		{
			get { return _isModalDialogOpen; }
			set { _isModalDialogOpen = value; }
		}

		/// <summary>
		/// Property    : IsBusy
		/// Description : Returns true when a user is manipulating the associated application.
		/// </summary>
		/// <value> boolean </value>
		public bool IsEditorBusy
		{
			// Busy is a nesting count. Each true reported by the solver increments it and each
			// false decrements it.
			get {return (this._editorBusyStack > 0);}
			set {
				if(value)
					this._editorBusyStack += 1;
				else
					this._editorBusyStack -= 1;

			}
		}
		/// <summary>
		/// Property    : IsEditorAlive
		/// Description : Returns true when the margo instance is alive to receive cortex commands.
		/// </summary>
		/// <value> boolean </value>
		public bool IsEditorAlive
		{
			get {return (!(this._client == null));}
		}
		/// <summary>
		/// Property    : IsLicenseAvailable
		/// Description : Returns true when the associated application is avaiable to be possibly used
		///               through another instance.
		/// </summary>
		/// <value>boolean</value>
		public bool IsLicenseAvailable
		{
			get {return this._acleAvailable;}
		}
		/// <summary>
		/// Property    : LaunchInfo
		/// Description : Returns the launch information.
		/// </summary>
		/// <value>CortexLaunchInfo</value>
		public CortexLaunchInfo LaunchInfo
		{
			get {return this._launchInfo;}
		}
		/// <summary>
		/// Property    : AssociatedApp
		/// Description : Returns the application that is associated with this launcher. 
		/// </summary>
		/// <value>ICortexDrivenApp</value>
		public ICortexDrivenApp AssociatedApp
		{
			get {return this._callbackContext.Project.Bind<ICortexDrivenApp>(this._associatedApp);}
			// The app is kept as a data reference and rebound through the callback context on each
			// get. Without a callback context the getter fails.
			set {this._associatedApp = (value as DataObject).GetDataReference();value.SetCommunicator(this);}
		}

		/// <summary>
		/// Property    : JournalContext
		/// Description : Returns the context to use for the journal. 
		/// RootContext is done because this is a Communicator context which hides the UI,
		/// and hence we want to use the RootContext to record the journal.
		/// </summary>
		/// <value>IContext</value>
		public IFullContext JournalContext
		{
			get {return this._parentContext;}
		}

#region Public Functions

		public bool IsBatchMode
		{
			get {return this._isBatchMode;}
		}
		public CommunicatorMode ConnectionMode
		{
			get {return _connectionMode;}
		}
#endregion
#endregion

#region Nested Classes


		private class CortexMessageInfo
		{
			public Dictionary<string, string> DetailInfo;
			public IFullContext context;
			public string Name;

		  public	CortexMessageInfo ( ) 
				{
					DetailInfo = new Dictionary<string,string>();
					context = null;
				}
		public CortexMessageInfo(IFullContext cmdContext, String name, Dictionary<string,string> eInfo)
				{
					Name = name;
					DetailInfo = new Dictionary<string, string>(eInfo);
					context = cmdContext;
				}
		}

		private class ListenerHeader
		{
			public const string Reply = "reply";
			public const string Journal = "journal";
			public const string PID = "pid";
			public const string Ready = "ready";
			public const string AcleAvailable = "AcleAvailable";
			public const string EditorBusy = "EditorBusy";
			public const string ModalDialogOpened = "ModalDialogOpened";
			public const string Exit = "exit";
		}
		private class CommunicatorStartupInfo
		{
			public AutoResetEvent acceptEvent;
			public bool pendingMode;
			public CommunicatorStartupInfo(AutoResetEvent evnt, bool mode)
			{
				acceptEvent = evnt;
				pendingMode = mode;
			}
		}
		#endregion

#region Constructors
		/// <summary>
		/// Constructor : CortexCommunicator
		/// Description : Constructor for the class.
		/// <param>
		/// <param name="item">The application that should be managed using this
		/// communicator</param>
		/// <param name="context">The context in which the operations should be performed.</param>
		/// </param>
		/// <date> 23/01/2005 </date>
		/// <attribute> none </attribute>
		/// <exception> none </exception>
		protected CortexCommunicator(ICortexDrivenApp item, IFullContext context)
		{
			if (item != null)
			{
				this.AssociatedApp = item;
			}
			if (context != null)
			{
				// Callbacks run in a callback context. Journal commands go to the root context
				// instead.
				this._callbackContext = context.CreateCallbackContext();
				this._parentContext = context.RootContext;
			}
			this._isBatchMode = false;

			this._processMap = new Dictionary<string, List <Int32>>();
			this._cortexMachineName = null;
			this._cortexPID = -1;
			this._schedulerJobID= null;
			this._schedulerName= null;
			this._connectionMode = CommunicatorMode.Connected ;
			this._parallelMonitorHost = null;
			this._parallelMonitorPort = -1;
			this._cortexExitEvent = new ManualResetEvent(false);
			if (context != null)
			{
				// License release requests are subscribed to only when a context was given. The
				// observer unsubscribes when the process exits.
				EventManager.FrameworkInstance.Subscribe(this, new RequestAcleReleaseFilter());
			}
		}
#endregion
		#region Public Functions

		#region Messaging Functions
		/// <summary>
		/// Function : PublishMessage
		/// Description : This function is used to publish the message
		///  from a fluent job.
		///  
		/// </summary>
		/// <param name="msgType"> the type of the message for the ui</param>
		/// <param name="msgKey"> the message that should be displayed</param>
		/// <param name="msgArgs"> the message that should be displayed</param>
		/// <param name="details"> the details from the Fluent job</param>
		/// <date> 30/11/2004 </date>
		/// <attribute> none </attribute>
		/// <revision> none </revision>
		/// <exception> none </exception>
		private	void PublishMessage(MessageType msgType, string msgKey, string[] msgArgs,string details)
		{
			MessageType uiMessageType=MessageType.Warning;
			if (this.IsBatchMode)
				uiMessageType=MessageType.Error;
			// Error messages are published as standard errors only in batch mode. Interactive
			// errors are shown as warnings.
			if(msgType.Equals(MessageType.Error) && uiMessageType.Equals(MessageType.Error))
			{
				CommonUtilities.PublishStandardError(this._GetExecutableName(), msgKey, details);
			}
			else
			{
				CommonUtilities.PublishStandardMessage(msgType, msgKey,this._GetExecutableName(), msgKey, details, "", "", uiMessageType);
			}
		}
		/// <summary>
		/// Function : PublishError
		/// Description : This function is used to publish an error message.
		/// </summary>
		/// <param name="msgKey"> the message that should be displayed</param>
		/// <param name="msgArgs"> the message that should be displayed</param>
		/// <param name="details"> the details from the Fluent job</param>
		/// <date> 10/03/2005 </date>
		/// <attribute> none </attribute>
		/// <revision>none</revision>
		/// <exception>none</exception>
		public void PublishError(string msgKey, string[] msgArgs,string details)
		{
			this.PublishMessage(MessageType.Error, msgKey, msgArgs, details);
		}

		/// <summary>
		/// Function : PublishWarning
		/// Description : This function is used to publish a warning message.
		/// </summary>
		/// <param name="msgKey"> the message that should be displayed</param>
		/// <param name="msgArgs"> the message that should be displayed</param>
		/// <param name="details"> the details from the Fluent job</param>
		/// <date> 10/03/2005 </date>
		/// <attribute> none </attribute>
		/// <revision>none</revision>
		/// <exception>none</exception>
		public void PublishWarning(string msgKey, string[] msgArgs,string details)
		{
			this.PublishMessage(MessageType.Warning, msgKey, msgArgs, details);
		}
#endregion

#region StartClient
		/// <summary>
		/// Function : GetFluentIncPath
		/// Description : This function is used to get the path for Fluent.inc.
		/// </summary>
		/// <param name="binDirectory"> whether or not to include the bin directory</param>
		/// <attribute> static </attribute>
		/// <date> 14/04/2005 </date>
		/// <revision> none </revision>
		/// <exception> none </exception>
		public static string GetFluentIncPath(bool binDirectory)
		{
			string dir = "";
			if(System.Environment.GetEnvironmentVariable("FLUENT_WB_ROOT") == null)
			{
				string awpRootDir =ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableValue;
				dir = Path.Combine(awpRootDir, "fluent");
			}
			else
			{
				dir = System.Environment.GetEnvironmentVariable("FLUENT_WB_ROOT");
			}
			if(binDirectory==false)
			{
				return dir;
			}
			string bin;
			if(System.Environment.OSVersion.Platform == PlatformID.Unix)
			{
				bin = Path.Combine(dir, "bin");
			}
			else
			{
				// On Windows the path is ntbin\<arch>. FLUENT_ARCH overrides the choice, and
				// otherwise pointer size picks win64 or ntx86.
				bin = Path.Combine(dir,"ntbin");
				string arch = System.Environment.GetEnvironmentVariable("FLUENT_ARCH");
				if (arch == null)
				{
					if (System.IntPtr.Size == 8)
					{
						arch = "win64";
					}
					else // its 32bit
					{
						arch = "ntx86";
					}
				}
				bin = Path.Combine(bin,arch);
			}
			return bin;
		}

		/// <summary>
		/// Function : StartClient
		/// Description : This function is used to startup the associated application. The application is started on the machine
		///               on which it was installed.
		/// </summary>
		/// <param name="batchMode"> can the Client be launched in batch mode</param>
		/// <param name="editMode"> Whether to launch the client in edit Mode</param>
		/// <param name="justRun"> Should we just run the client and not do anything </param>
		/// <param name="workingDirectory"> The working directory in which the fluent should run.</param>
		/// <param name="args"> The arguments that should be given to Fluent.</param>
		/// <param name="clientArgs">The arguments for the client, if applicable</param>
		/// <date> 29/10/2004 </date>
		/// <attribute> none </attribute>
		/// <revision> none</revision>
		/// <exception> 
		/// Possible Exceptions are
		/// <see cref="CortexLicensingException"/>, <see cref="CortexUserReadableException"/>,
		/// <see cref="System.ComponentModel.Win32Exception"/>, <see cref="InvalidOperationException"/>,
		/// <see cref="InvalidCastException"/> 
		/// </exception>
		 
		public bool StartClient(bool batchMode,LauncherEditMode editMode,bool justRun, string workingDirectory, List <string> args, List <string>clientArgs)
		{
			return StartClient(batchMode,editMode, justRun, workingDirectory,args,clientArgs,null);
		}
		public bool StartClient(bool batchMode,LauncherEditMode editMode, bool justRun,string workingDirectory, List <string> args, List <string>clientArgs, Dictionary <string, string>environmentVariables)
		{
			return StartClient(batchMode,editMode,justRun,false,workingDirectory,args,clientArgs,environmentVariables);
		}
		public bool StartClient(bool batchMode,
								LauncherEditMode editMode,
								bool justRun,
								bool pendingMode,
								string workingDirectory,
								List <string> args,
								List <string>clientArgs,
								Dictionary<string, string> environmentVariables)
		{
			string wrongPath = string.Empty;
			try
			{  
				// A static mutex serializes launches across all communicators. It is released in
				// finally even when startup throws.
				starting_mutex.WaitOne();
				this._launchInfo = new CortexLaunchInfo();
				
				this._isBatchMode = batchMode;

				string bin = GetFluentIncPath(true);

				this._launchInfo.FileName = Path.Combine(bin, this._GetExecutableName());
				if(!File.Exists(this._launchInfo.FileName))
				{
					throw new CortexUserReadableException(Message.Format("Could not find {0}", this._launchInfo.FileName));
				}
				StringBuilder sb = this._launchInfo.LauncherArguments;

				sb.Append("--albion");
				if(justRun)
				{
					if(!pendingMode)
					{
						// The solver is told where to connect back, using the communication
						// manager's port and host name. Pending mode skips this because no
						// connection is made.
						this._launchInfo.AppArguments.Append("-cmd-port:");
						this._launchInfo.AppArguments.Append(CommunicationManager.Instance.Port);
						this._launchInfo.AppArguments.Append(":");
						this._launchInfo.AppArguments.Append(CommunicationManager.Instance.HostName);
					}
					if(batchMode || pendingMode)
					{
						if (System.Environment.OSVersion.Platform == PlatformID.Unix)
						{
							this._launchInfo.AppArguments.Append(" -gu -driver null");
						}
						else
						{
							string hiddenMode = System.Environment.GetEnvironmentVariable("FLUENT_WB_BATCH_MODE");
							if(String.IsNullOrEmpty(hiddenMode))
							{
								hiddenMode = "-hidden -driver null";
							}
							this._launchInfo.AppArguments.Append(" "+ hiddenMode +" ");
						}

					} 
					this._launchInfo.AppArguments.Append(" -workbench-session");
					string optionalArgs = System.Environment.GetEnvironmentVariable("FLUENT_WB_OPTIONAL_ARGS");
					if (!string.IsNullOrEmpty(optionalArgs))
					{
						this._launchInfo.AppArguments.Append(" "+ optionalArgs);
					}
					if (clientArgs != null)
					{
						foreach (string s in clientArgs)
						{
							this._launchInfo.AppArguments.AppendFormat(" {0}", s);
						}
					}
				}
				if( batchMode || justRun) 
				{
					sb.Append(" --run");
				}
				else if(editMode == LauncherEditMode.ShowEditor)
				{
					sb.Append(" --forced_edit");
				}
				else if(editMode == LauncherEditMode.ShowEditorIfRequired) 
				{
					sb.Append(" --edit");
				}
				else if(editMode == LauncherEditMode.DoNotShowEditor)
				{
					sb.Append(" --dry_run");
				}

				if ( !String.IsNullOrEmpty(workingDirectory) && (!pendingMode))
				{
					// Adds to the caller's own list, so reusing the list adds a second
					// --working_dir.
					args.Add("--working_dir \"" + workingDirectory + "\"");
				}

				foreach (string arg in args)
				{
					sb.Append(" ");
					sb.Append(arg);
				}

				// start the process using the startinfo structure created above!
				Process process = null;
				ProcessStartInfo startInfo = new ProcessStartInfo();
				startInfo.FileName = this._launchInfo.FileName;
				startInfo.Arguments = this._launchInfo.Arguments;
				startInfo.ErrorDialog = false;
				startInfo.UseShellExecute = false;

				// Version Misalignment Script.
				if (System.Environment.OSVersion.Platform == PlatformID.Unix
					&& String.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("MELMEDEX_FRAMEWORK_DEVELOPMENT")))
				{
					// On Unix, output is redirected unless MELMEDEX_FRAMEWORK_DEVELOPMENT is set.
					startInfo.RedirectStandardError = true;
					startInfo.RedirectStandardOutput = true;
				}

				// Initializing the environment for Fluent.
				if (environmentVariables != null && environmentVariables.Count > 0)
				{
					foreach (KeyValuePair<string, string> kvp in environmentVariables)
					{
						// Caller values override variables inherited from this process.
						if (! startInfo.EnvironmentVariables.ContainsKey(kvp.Key))
						{
							startInfo.EnvironmentVariables.Add(kvp.Key, kvp.Value);
						}
						else
						{
							startInfo.EnvironmentVariables[kvp.Key] = kvp.Value;
						}
					}
				}
				if (System.Environment.OSVersion.Platform == PlatformID.Unix && !String.IsNullOrEmpty(workingDirectory))
				{
					startInfo.WorkingDirectory = workingDirectory;
				}
				
				if (!pendingMode)
				{
					process = Process.Start(startInfo);
					process.EnableRaisingEvents = true;

				}
				if(justRun)
				{
					AutoResetEvent acceptEvent = new AutoResetEvent(false);
					CommunicatorStartupInfo commStartUp = new CommunicatorStartupInfo(acceptEvent,pendingMode);
					this._fluentReadyEvent = new AutoResetEvent(false);
					this._connectionAcceptThread = new ThreadWrapper(new ParameterizedThreadStart(this._Accept));
					this._connectionAcceptThread.IsBackground = true;
					this._connectionAcceptThread.Start(commStartUp);

					// The defaults are 1 minute to accept and 5 minutes for the handshake.
					// FLUENT_WB_MAX_STARTUP_WAIT sets both. A negative value becomes -1, which is
					// an infinite wait. An unparsable value keeps the defaults.
					double startupWait = 1;
					double handshakeWait = 5;
					if (System.Environment.GetEnvironmentVariable("FLUENT_WB_MAX_STARTUP_WAIT") != null)
					{
						try
						{
							startupWait = System.Convert.ToDouble(System.Environment.GetEnvironmentVariable("FLUENT_WB_MAX_STARTUP_WAIT"), CultureInfo.InvariantCulture);
							if (startupWait < 0)
							{
								startupWait = -1;
							}
							handshakeWait = startupWait;
						}
						catch
						{
							startupWait = 1;
							handshakeWait = 5;
						}
					}
					if (System.Environment.GetEnvironmentVariable("ANSWAIT") != null)
					{
						// ANSWAIT gives the handshake 9999 minutes, for example when a debugger is
						// attached.
						handshakeWait = 9999;
					}
					if (!acceptEvent.WaitOne(startupWait < 0 ? TimeSpan.FromMilliseconds(-1) : TimeSpan.FromMinutes(startupWait),false))
					{
						this.abortAllChildThreads();
						try
						{
							if (process != null && !process.HasExited)
							{
								process.Kill();
							}
						}
						catch { }
						throw new CortexUserReadableException(Message.Format("The FLUENT application failed to start."));
					}
					if (!pendingMode)
					{
						// The ready message sets _connectionValid. The event is also set on
						// process exit, and in that case the flag stays false and startup fails.
						if (!this._fluentReadyEvent.WaitOne(handshakeWait < 0 ? TimeSpan.FromMilliseconds(-1) : TimeSpan.FromMinutes(handshakeWait),false) || !this._connectionValid)
						{
							this.abortAllChildThreads();
							try
							{
								if (process != null && !process.HasExited)
								{
									process.Kill();
								}
							}
							catch { }
							throw new CortexUserReadableException(Message.Format("The FLUENT application failed to validate the connection."));
						}
					}
					// A successful launch counts as one lock already held. The first
					// UnlockApplication therefore sends the unlock message, and LockApplication
					// sends nothing until that happens.
					this._fluentLockCount=1;
					return true;
				}
				else if(process != null)
				{
					process.WaitForExit();

					// Exit code 1 from a non-interactive run means a license failure and is
					// reported as false instead of thrown.
					if(process.ExitCode == 1) //licensing failed while intializing fluent
					{
					  return (false);
					}
					return true;
				}
				return true;
			}
			catch(System.ComponentModel.Win32Exception e)
			{
				System.Console.WriteLine(e.ToString());
				throw;
			}
			catch(Exception exception)
			{
				System.Console.WriteLine(exception.ToString());
				System.Console.WriteLine(" \n\n\n Please check that environment variable FLUENT_WB_ROOT is set properly");
				System.Console.WriteLine(" Used Fluent Path : " + wrongPath );
				System.Console.WriteLine(" FLUENT_WB_ROOT should be set to directory pointing Fluent.Inc e.g. C:\\Program Files\\Fluent.Inc \n\n\n");
				throw;
			}
			finally
			{
				starting_mutex.ReleaseMutex();
			}
		}

		#endregion

		#region Pending Update Support
		public bool StartClientForPendingUpdate(IFullContext context, string statusFile)
		{
			this._connectionMode = CommunicatorMode.PendingUpdate;
			this._fileListener(statusFile);
			return (true);
		}
		#endregion
		#region  Messages and Commands for the associated Application.
		public void SendAsyncMessage(string msg)
		{
			if (this._errSocket != null)
			{
				// buffer to send
				Byte[] sendBytes = new Byte[msg.Length];
				Encoding.ASCII.GetBytes(msg).CopyTo(sendBytes,0);	

				// send it
				try
				{
					this._errSocket.Send(sendBytes);
				}
				catch(Exception exception)
				{
					throw new CortexCommException(" Could not send message to FLUENT\n: " + msg, exception);
				}
			}
			//if there is a problem in sending the InterruptEval command, then Interpret/Eval commands after this will result 
			//in a readerwriterlock timeout exception.
		}
		/// <summary>
		/// Function : HandleProcessInformation
		/// Description : This function is used to handle the process id's.
		/// </summary>
		/// <param name="context"> This is the context under which the process id's should be accessed.</param>
		/// <param name="eventInfo"> key value pair from the hash map are extracted.</param>
		/// <date> 17/05/2005</date>
		/// <attribute> none </attribute>
		/// <exception> Exceptions thrown by called functions are handled appropriately.</exception>
		public void HandleProcessInformation(IFullContext context, Dictionary<string, string> eventInfo)
		{
			// All process details are rebuilt from each ProcessInformation event, so hosts missing
			// from it are forgotten.
			this._processMap.Clear();  // the process map need to be reinitialized every time.
			this._cortexMachineName  = null; // this should be to null otherwise when using parallel it was causing problems when cortex machine name is empty.
			
			this._parallelMonitorHost = null; // this is host and port of the monitor in a MPI distributed parallel run.
			this._parallelMonitorPort = -1;
			foreach(string str in eventInfo.Keys)
			{ 
				string machinename = null;
				int pid;
				if (str.StartsWith("Machine-",StringComparison.Ordinal))
				{
					// A key "Machine-<id>-<host>" stores its value as a PID under <host>. The
					// first dash after the prefix marks where the host begins, and there must be
					// one.
					machinename = str.Substring(str.IndexOf(@"-", "Machine-".Length,StringComparison.Ordinal)+1);
				if(machinename != null)
				{
					if(!this._processMap.ContainsKey(machinename))
					{
						this._processMap[machinename]= new List <Int32> ();
					}
					// Several processes per host are allowed. A non-numeric value throws.
					this._processMap[machinename].Add(int.Parse(eventInfo[str], CultureInfo.InvariantCulture));
				}
			}
				else if (str.StartsWith("Cortex-", StringComparison.Ordinal))
				{
					pid = int.Parse(eventInfo[str], CultureInfo.InvariantCulture);

					// read the Cortex machine name
					this._cortexMachineName = str.Substring(str.IndexOf(@"-", StringComparison.Ordinal)+1);
				} 
				else if (str.StartsWith("Host-", StringComparison.Ordinal))
				{
					this._parallelMonitorHost = str.Substring(str.IndexOf(@"-",StringComparison.Ordinal)+1);
					this._parallelMonitorPort = int.Parse(eventInfo[str], CultureInfo.InvariantCulture);
				}
			}

		}
		/// <summary>
		/// Function : cortexProcessObserver 
		/// Description : This function is used to kill the socket connections.
		/// </summary>
		/// <param name="sender"> sender object </param>
		/// <param name="e"> event argument </param>
		/// <date> 16/05/2005</date>
		/// <attribute> none </attribute>
		/// <revision> none </revision>
		/// <exception> none </exception>
		private void cortexProcessObserver(object sender, EventArgs e)
		{
			// Close-down runs once per connection. The sockets are closed and nulled, and the
			// license flag is dropped. IsEditorAlive turns false after this.
			if(this._client != null)
			{
				this._client.Close();
				this._client = null;
				this._errSocket.Close();
				this._errSocket = null;
				this._acleAvailable = false;
			}
			EventManager.FrameworkInstance.Unsubscribe(this);
			// Wakes a StartClient that may still be waiting for the ready handshake, so it fails
			// at once instead of timing out.
			this._fluentReadyEvent.Set(); // when cortex exits we just quit and do not wait for connection
			try {
				AssociatedApp.OnExitSession(this._callbackContext);
			} catch {}
			//	Flush all new remote application commands to UI that is waiting (blocked).
			this.FlushReplyEvents();
			// Set last, so Exit and KillProcesses return only after all cleanup above has run.
			this._cortexExitEvent.Set();
		}
		/// <summary>
		/// Function : KillProcesses
		/// Description : This function is used to kill the processes that are related to this run.
		///               This function works differently on Unix and Windows. On windows, it just kills the
		///               fluent process, while on Unix it finds all the processes that are associated and
		///               kills them.
		/// </summary>
		/// <date> 08/11/2004 </date>
		/// <attribute> none </attribute>
		/// <exception> 
		/// Possible Exceptions are : 
		/// <see cref="System.InvalidOperationException"/> 
		/// </exception>
		public void KillProcesses() 
		{ 
			bool exceptionRaised = false;
			try 
			{
				// don't kill the process if cortex is not even there.
				if(this._cortexPID != -1)
				{
					// If user does not have access to the machine then this will lead to InvalidOperationException.
					Process process = null;
					// if local machine then we can access and just kill it.
					if (string.IsNullOrEmpty(this._schedulerJobID))
					{
						if (this._cortexMachineName != null)
						{
							process = Process.GetProcessById(this._cortexPID, this._cortexMachineName);
						}
						else
						{
							process = Process.GetProcessById(this._cortexPID);
						}
					}

					// If a scheduler job ID is set, process stays null and the scheduler branch
					// below is used.
					if(System.Environment.OSVersion.Platform == PlatformID.Win32NT && process != null && !process.HasExited)
					{
						try
						{
							process.Kill();
						}
						catch
						{
						//Nothing to do, Tried to kill the process.
						}
					}
					else
					{
						// Either we are in parallel or we need to kill it through the Fluent cleanup script.
						if(this._parallelMonitorPort > -1)
						{
							// the script will do all the killing, better than killing it from here.
							String binDir = GetFluentIncPath(true);
							String scriptCmd = "";
							if(System.Environment.OSVersion.Platform == PlatformID.Unix)
							{
								scriptCmd = Path.Combine(binDir, "fluent-cleanup.pl");
							}
							else 
							{
								scriptCmd = Path.Combine(binDir, "tell.exe");
							}
								
							if(!File.Exists(scriptCmd))
							{
								throw new InvalidOperationException("Cleanup command " + scriptCmd + " not installed.");
							}

							StringBuilder arguments = new StringBuilder();
							arguments.Append(this._parallelMonitorHost);
							arguments.Append(" ");
							arguments.Append(this._parallelMonitorPort);
							arguments.Append(" ");
							arguments.Append("CLEANUP_EXITING");
						

							// start the process using the startinfo structure created above!
							Process cleanupProcess = null;
							ProcessStartInfo procStartInfo = new ProcessStartInfo();
							procStartInfo.FileName = scriptCmd;
							procStartInfo.Arguments = arguments.ToString();
							procStartInfo.ErrorDialog = false;

							cleanupProcess = Process.Start(procStartInfo);
							cleanupProcess.EnableRaisingEvents = true;
							cleanupProcess.WaitForExit();
							// Gives the cleanup script's asynchronous kills 2 s to finish before
							// the job ID is cleared.
							System.Threading.Thread.Sleep(2000); // giving some scope for cleanup to finish.
							//clearing the queuestring here for remote small possibility that we might ask cleanup procees more than once.
							this._schedulerJobID = null;
						}
						else if(! string.IsNullOrEmpty(this._schedulerJobID))
						{
							// LSF jobs are removed with bkill. Every other scheduler uses qdel.
							if(!string.IsNullOrEmpty(this._schedulerName)&& string.Equals(this._schedulerName, "LSF"))
							{
							// This is only for local machines for parallel cases either killed through monitor or through lsf commands.
							Process.Start("bkill", this._schedulerJobID);
							}
							else
							{
								Process.Start("qdel", this._schedulerJobID); // for LSF and local machines in parallel
							}
							this._schedulerJobID = null;
						}
					}

					if(process != null)
					{
						if(System.Environment.OSVersion.Platform == PlatformID.Unix && Directory.Exists("/proc/" + this._cortexPID))
						{
							// See bug report at https://bugzilla.novell.com/show_bug.cgi?id=380209
							// process.Kill() doesn't work on Mono 2.0 (works on 2.2)
							System.Console.WriteLine("Calling \"kill -9 <PID>\" instead of \"Process.Kill()\" due to bug in mono!");
							// On Unix, SIGKILL is sent through Mono.Posix loaded by reflection, so
							// the library is needed only at runtime on that platform.
							Assembly asm = Assembly.Load("Mono.Posix, Version=2.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756");
							Type type = asm.GetType("Mono.Unix.Native.Syscall");
							object sigKill = Enum.Parse(asm.GetType("Mono.Unix.Native.Signum"), "SIGKILL");
							type.GetMethod("kill").Invoke(null, new object[] { this._cortexPID, sigKill });
						}
						else if (!process.HasExited)
						{
							try
							{
								process.Kill();
							} catch { }
						}
						// Blocks until cortexProcessObserver runs for this process. If the exit
						// event is never raised, this call does not return.
						this._cortexExitEvent.WaitOne();
					} 
				}
			}
			catch
			{
				// Any failure is deferred so that the finally block always resets the process
				// state. A single user-readable exception is thrown afterwards.
				exceptionRaised = true; // will not throw these errors
			}

			finally
			{
				this._processMap.Clear();  // the process map need to be reinitialized every time.
				this._cortexMachineName  = null; // this should be to null otherwise when using parallel it was causing problems when cortex machine name is empty.
				this._cortexPID = -1; // reintialized to null.
				this._parallelMonitorHost = null; // this is host and port of the monitor in a MPI distributed parallel run.
				this._parallelMonitorPort = -1;
			}
			if (exceptionRaised)
			{
				throw new Melmedex.Core.Commands.UserReadableFailureException("Failed to stop all processes. Some of the Fluent processes might be still running.");
			}
		}

		public void SetSchedulerJobId(string id)
		{
			this._schedulerJobID = id;
		}
		public void SetSchedulerName(string name)
		{
			this._schedulerName = name;
		}
		public int GetCortexProcessId 
		{
			get { return this._cortexPID; }
		}
		/// <summary>
		/// Function : SendMessage
		/// Description : This function is used to send command to fluent.
		/// </summary>
		/// <param name="msg"> Message to be sent</param>
		/// <param name="msgKey"> Key of the message</param>
		/// <param name="errorMessage"> Message to be published in case of error.</param>
		/// <param name="waitForReply"> should we wait for the reply from fluent.</param>
		/// <date> 29/05/2005</date>
		/// <attribute> none</attribute>
		/// <exception>none</exception>
		/// Possible Exceptions : 
		/// <see cref="CortexCommException"/>
		public void SendMessage(string msg, string msgKey, string errorMessage, bool waitForReply)
		{
			if (this._client != null)
			{
				try
				{
					// buffer to send
					Byte[] sendBytes = new Byte[msg.Length];
					Encoding.ASCII.GetBytes(msg).CopyTo(sendBytes,0);

					if(waitForReply == true)
					{
						// The handle is pushed before the send so a fast reply always finds a
						// waiter. Pushing it after the send could leave the reply unmatched and
						// this thread blocked forever.
						AutoResetEvent waitHandle = new AutoResetEvent(false);
						lock(this._replyEvents)
						{
							this._replyEvents.Push(waitHandle);
						}

						this._client.Send(sendBytes);
						// This wait has no timeout. It ends only when the listener receives a
						// reply or FlushReplyEvents runs on exit.
						waitHandle.WaitOne();

						string reply = "";
						lock(this._replyMessages)
						{
							if(this._replyMessages.Count > 0)
							{
								reply = this._replyMessages.Pop();
							}
							else
							{
								throw new InvalidOperationException("Did not get a reply from FLUENT!");
							}
						}
						// Any reply that does not start with "#t" counts as a failure, including
						// an empty reply or a single character.
						if(reply.Length < 2 || reply.Substring(0,2) != "#t")
						{
							throw new CortexCommandFailedException(msgKey + "\n" + errorMessage);
						}
					}
					else
					{
						this._client.Send(sendBytes);
					}
				}
				catch(CortexCommandFailedException)
				{
					throw;
				}
				catch(Exception exception)
				{
					System.Console.WriteLine(exception.ToString());
					// For unavailable connections, try to cleanup.
		                        this.KillProcesses();
					throw new CortexCommException(errorMessage, exception);
				}
			}
			else
			{
				// With no socket, pending-launch mode writes each command as one line to the
				// deferred journal. Pending-update mode drops the command, and any other mode
				// throws.
				if(this._connectionMode == CommunicatorMode.PendingLaunch)
				{
					if(this._pendingJournalWriter == null)
					{
						this.OpenPendingJournalFile();
					}
					this._pendingJournalWriter.Write(msg+"\n");					
				}
				else if (this._connectionMode == CommunicatorMode.PendingUpdate)
                {
                        return;
                }
				else
				{
					throw new CortexNotAvailableException(Message.Format("There is no application to communicate with."));
				}
			}
		}
		/// <summary>
		/// Function : SendMessage
		/// Description : This function is used to send command to FLUENT.
		///				  This function has been overloaded to display default
		///				  warning messages to user like "Could not launch FLUENT".
		/// </summary>
		/// <param name="msg">The message to be sent.</param>
		/// <param name="msgKey">The message to be displayed</param>
		/// <date> 22/11/2004 </date>
		/// <attribute> none </attribute>
		/// <revision>none</revision>
		/// <exception> 
		/// <see cref="CortexException"/>
		///</exception>
		protected void SendMessage(string msg, string msgKey)
		{
			this.SendMessage(msg, msgKey, msgKey);
		}
		/// <summary>
		/// Function : SendMessage
		/// Description : This function is used to send command to FLUENT.
		/// </summary>
		/// <param name="msg">The message to be sent</param>
		/// <param name="details"> The message to be displayed</param>
		/// <param name="msgKey"> Message to be published in case of error.</param>
		/// <date> 04/12/2004 </date>
		/// <attribute> none </attribute>
		/// <revision> none </revision>
		/// <exception> 
		/// <see cref="CortexException"/>
		/// </exception>
		protected void SendMessage(string msg, string msgKey, string details)
		{
			this.SendMessage(msg, msgKey, details, true);
		}
		#endregion


#region License functions
		/// <summary>
		/// Function : AcquireLicense
		/// Description : This function is used to acquire a ACLE license.
		/// </summary>
		/// <param name="context"> The context in which the operation has to be performed.</param>
		/// <date> 17/03/2005</date>
		/// <attribute> none </attribute>
		/// <exception> 
		/// Possible Exceptions are :<see cref="CortexException"/>
		/// </exception>
		public void AcquireLicense(IFullContext context)
		{
			if(this.IsLicenseAvailable)
			{
				return;
			}
			// The event source identifies this session, so this communicator's own Receive ignores
			// its own request.
			string source = "cortex:" + this._cortexPID;
			((IProtectedContext)context).EventManager.PublishAndWait(new Melmedex.Core.Events.RequestAcleReleaseEvent(source));
			// check if anyone in Fluent has used the license.
			try
			{
				string msg = "(wb-get-acle)";
				// Failures are swallowed. Any license state change arrives later as an
				// AcleAvailable message.
				this.SendMessage(msg, "Unable to checkout a license");
			}
			catch (Exception)
			{
			}
			return;
		}
		/// <summary>
		/// Function : SetBatchMode
		/// Description : This function is used to set the batch mode on.
		/// </summary>
		/// <exception> 
		/// Possible Exceptions are :<see cref="CortexException"/>, <see cref="CortexCommException"/> 
		/// </exception>
		/// <date> 30/11/2004 </date>
		/// <attribute> none </attribute>
		public void SetBatchMode()
		{
			this.SendMessage("(err-protect (wb-set-in-batch-mode #t))", "Unable to set batch mode");
		}

		public void LockApplication()
		{
			// Only the outermost lock sends "(cx-lock-ui #t)". Nested locks just bump the count.
			if(this._fluentLockCount == 0)
			{
				this.SendMessage("(cx-lock-ui #t)", "Unable to lock associated editor", "It was not possible to lock the associated editor");
			}
			this._fluentLockCount += 1;
		}
		public void UnlockApplication()
		{
			// Lock and unlock must be paired. The UI unlock message is sent only when the count
			// returns to 0. An extra unlock drives the count negative, and later locks then never
			// send "(cx-lock-ui #t)".
			this._fluentLockCount -= 1;
			if(this._fluentLockCount == 0)
			{
				this.SendMessage("(cx-lock-ui #f)", "Unable to unlock associated editor", "It was not possible to unlock the associated editor");
			}
		}
		public IDisposable GetApplicationLock
		{
			get
			{
				return (new ApplicationLock(this));
			}
		}

		#endregion

		#region Journaling
		/// <summary>
		/// Function : SetPendingJournalPath
		/// Description : This function sets the pending journal path
		/// </summary>
		/// <date> 14/07/2005 </date>
		/// <attribute> none </attribute>
		public void SetPendingJournalPath(string journalPath)
		{
			if(this._pendingJournalWriter != null)
			{
				this._pendingJournalWriter.Close();
				if(File.Exists(journalPath))
				{
					File.Delete(journalPath);
				}
				// The writer is closed before the move so the file is not locked. Any existing
				// target is deleted first because File.Move fails if the target exists.
				File.Move(this._pendingJournalPath,journalPath);
			}
			// Appends, so commands already at the target path are kept.
			this._pendingJournalWriter = new StreamWriter(journalPath, true);
			this._pendingJournalPath = journalPath;
		}
#endregion
		#region Exiting
		public void Exit()
		{
			// In pending-launch mode there is no socket. The exit command goes to the pending
			// journal, and cleanup is run directly because no exit event will come from the
			// process.
			if(this._connectionMode == CommunicatorMode.PendingLaunch || (this._client != null && this._client.Connected))
			{
				string exitCmd = this._GetExitCommand();
				this.SendMessage(exitCmd,"Exit Application","Exit command for Application failed", false);
				if(this._connectionMode == CommunicatorMode.PendingLaunch)
				{
					this.cortexProcessObserver(new object(),new EventArgs());
					this.ClosePendingJournalFile();
				}
				// Waits for the exit cleanup. _Accept resets this event so a connected session
				// does not pass through at once.
				this._cortexExitEvent.WaitOne();
			}
		}
		#endregion

#endregion

#region Private Functions
		/// <summary>
		/// Stops the accept and listener threads after a startup timeout. Disposing the
		/// communication manager first lets a thread blocked in accept return before it is aborted.
		/// The method always returns true.
		/// </summary>
		private bool abortAllChildThreads()
		{
			if(this._connectionAcceptThread != null && this._connectionAcceptThread.IsAlive)
			{
				CommunicationManager.Instance.Dispose();
				this._connectionAcceptThread.Abort();
				this._connectionAcceptThread = null;
			}
			if(this._cortexListenerThread != null && this._cortexListenerThread.IsAlive)
			{
				this._cortexListenerThread.Abort();
				this._cortexListenerThread = null;
			}
			return true;
		}
		#region Xml Handling Functions
		private Dictionary<string,string> _readXmlNode(XmlTextReader reader)
		{
			Dictionary <string,string> parsedInfo = new Dictionary<string,string> ();
			// The start tag's name is stored under "Root". Element text is stored under that name.
			// Child elements are stored by tag name, and an empty element maps to null.
			parsedInfo["Root"]=reader.Name;
			reader.Read();
			if(reader.NodeType == XmlNodeType.Text)
			{
				parsedInfo[parsedInfo["Root"]] = reader.Value;
				reader.Read();
			}
			else
			{
				while(!(reader.NodeType == XmlNodeType.EndElement))
				{
					if(reader.NodeType == XmlNodeType.Element)
					{
						string tag = reader.Name;
						reader.Read();
						if(reader.NodeType == XmlNodeType.EndElement)
						{
							parsedInfo[tag] = null;
						}
						if( reader.NodeType == XmlNodeType.Text)
						{
							parsedInfo[tag] = reader.Value;
							reader.Read();
						}
						// A nested element is read recursively and its values are thrown away. The
						// loop then ends, so any siblings that follow are not collected.
						if(reader.NodeType == XmlNodeType.Element)
						{
							// hack: reading all the crap one shot?
							this._readXmlNode(reader);
							// has to be another element
							reader.Read();
							break;
						}
					}
					reader.Read();
				}
			}
			return parsedInfo;
		}
#endregion
		private void CallWithFrameworkLock(IFullContext context, Operation operation)
		{
			// Reentrant calls made while the framework lock is held run directly. Calling
			// InvokeOperation again from inside the operation would be a nested framework call.
			// The flag is per communicator, not per thread.
			if(this._weHaveWBUILock == true)
			{
				operation.Invoke();
			}
			else
			{
				this._weHaveWBUILock = true;
				try 
				{
					context.InvokeOperation("HandleFluentCommand",operation);
				}
				finally
				{
					this._weHaveWBUILock = false;
				}
			}
		}
		/// <summary>
		/// Function : _handleAppMessage 
		/// Description : This function handles the message from the associated Application in Synergy Manager.
		/// </summary>
		/// <param name="execMessage"> message that has to be processed.</param>
		private void _handleAppMessage(object obj)
		{
			CortexMessageInfo execMessage = obj as CortexMessageInfo;
			if(execMessage.Name == "command")
			{
				int exceptionCount = 0;
				// We may have to busy wait since MM may be busy.
				Operation fluentCommandOperation = null;
				string fluentCommand = null;
				if(execMessage.DetailInfo.TryGetValue("message",out fluentCommand))
				{
					// A FrameworkBusyException from the framework is retried once after a 10 s
					// wait. The second failure raises an error and gives up. Any other outcome
					// returns after the first attempt.
					while(exceptionCount < 2)
					{
						try
						{
							IFullContext oldContext = execMessage.context;
							if(fluentCommandOperation == null)
							{
								// The operation is built once and reused on retry, so the same
								// delegate runs again with the same context. Every path through it
								// ends by unlocking the waiting application.
								fluentCommandOperation = new Operation(delegate()
								{
									try
									{
										string appMode;
										if(execMessage.DetailInfo.TryGetValue("Mode", out appMode))
										{
											this.AssociatedApp.HandleEditorCommandMessage(execMessage.context, fluentCommand, appMode, execMessage.DetailInfo);
										}
										else
										{
											this.AssociatedApp.HandleCommandMessage(execMessage.context,fluentCommand,execMessage.DetailInfo);
										}
									}
									catch(Melmedex.Core.Commands.FrameworkBusyException)
									{
										// logging and throwing error message
										this.AssociatedApp.RaiseError("Workbench Busy: couldn't not process command :" + fluentCommand, execMessage.context);
									}
									catch(CortexCommandFailedException)
									{
										// do nothing since we had already handled this
									}
									catch(CortexCommException exception)
									{
										this.AssociatedApp.RaiseError(exception.ErrorMessage, execMessage.context);
									}
									catch(Exception exception)
									{
										bool errorFound = false;
										Exception currentException = exception;

										// Walks the InnerException chain. A wrapped
										// CortexCommandFailedException has already been reported,
										// so it is not reported a second time.
										do
										{
											if(currentException is CortexCommandFailedException)
											{
												errorFound = true;
												break;
											}
											currentException = currentException.InnerException;
										} while(currentException != null);
										if(errorFound == false)
										{
											this.AssociatedApp.RaiseError("WorkBench Error: Could not handle command", execMessage.context);
										}
									}
									finally
									{
										// this is the place where the Cortex Game of Command is gonna end
										this.AssociatedApp.UnlockWaitingApplication(execMessage.context);
									}
								});
							}						
							this.CallWithFrameworkLock(oldContext, fluentCommandOperation);
						}
						catch (FrameworkBusyException)
						{
							exceptionCount++;
							if(exceptionCount < 2)
							{
								System.Threading.Thread.Sleep(10000);
							}
							else
							{
								this.AssociatedApp.RaiseError("Workbench Busy: Could not process command :" + fluentCommand, execMessage.context);
							}
							continue;
						}
						return;
					}
				}
				return;
			}
			
			string msg = "WorkBench Error: Could not handle event: Unknown";
			string displayMessage = "Error in handling event";
			try
			{
				if(execMessage.Name == "event")
				{
					string eventAction=null;
					try
					{
						eventAction = execMessage.DetailInfo["EventName"];
						msg = "WorkBench Error: Could not handle event: " + eventAction;
					}catch(Exception)
					{
						//nothing to do , event name was never there.
					}
					if(eventAction == "ProcessInformation")
					{
						this.HandleProcessInformation(this._callbackContext,execMessage.DetailInfo);
					}
					else if (eventAction == "ACLEReleaseRequest")
					{
						string source = "cortex:" + this._cortexPID;
						EventManager.FrameworkInstance.PublishAndWait(
							new Melmedex.Core.Events.RequestAcleReleaseEvent(source)
							);
					}
					else
					{
						using(CurrentContext.Use(this._callbackContext))
						{
							this.AssociatedApp.HandleEvent(execMessage.DetailInfo,this._callbackContext);
						}
					}
					// Event, file and filelist messages release the waiting application here.
					// Progress events and custom messages do not.
					this.AssociatedApp.UnlockWaitingApplication(this._callbackContext);
				}
				else if(execMessage.Name == "progressevent")
				{
                    string eventAction=null;
					try
					{
						eventAction = execMessage.DetailInfo["EventName"];
						msg = "WorkBench Error: Could not handle event: " + eventAction;
					}catch(Exception)
					{
						//nothing to do , event name was never there.
					}
					using(CurrentContext.Use(this._callbackContext))
					{
						this.AssociatedApp.HandleEvent(execMessage.DetailInfo,this._callbackContext);
					}

				}
				else if(execMessage.Name == "file")
				{
					msg = "WorkBench Error: Could not register file";
					displayMessage = "Error in registering file";
					this.AssociatedApp.HandleFileOperation(execMessage.DetailInfo,this._callbackContext);
					this.AssociatedApp.UnlockWaitingApplication(this._callbackContext);
				}
				else if(execMessage.Name == "filelist")
				{
					msg = "WorkBench Error: Could not register files of type:";
					msg += execMessage.DetailInfo["type"];
					displayMessage = "Error in registering filelist";
					int index =1;
					string type = execMessage.DetailInfo["type"];
					List <string>fileNames = new List<string>();
					string fileDescription = "file";
					fileDescription = fileDescription + index;
					// Collects entries keyed "file1", "file2", and so on, in order. Collection
					// stops at the first missing index, so with file1, file2 and file4 only the
					// first two are registered.
					while(execMessage.DetailInfo.ContainsKey(fileDescription))
					{
						fileNames.Add(execMessage.DetailInfo[fileDescription]);
						index += 1;
						fileDescription = "file";
						fileDescription = fileDescription + index;
					}
					this.AssociatedApp.RegisterFilesByType(type,fileNames,this._callbackContext);
					this.AssociatedApp.UnlockWaitingApplication(this._callbackContext);
				}
				else // Other commands custom to specific addin.
				{
					using(CurrentContext.Use(this._callbackContext))
					{
						this.AssociatedApp.HandleEvent(execMessage.DetailInfo,this._callbackContext);
					}
				}
			}
			catch(CortexCommException exception)
			{
					//Exceptions with OK mean its fine, we can continue.
				this.AssociatedApp.RaiseError(exception.ErrorMessage,this._callbackContext);
				this.PublishError("Failed in handling Fluent message", new string[0], displayMessage + ": " + exception.ErrorMessage);
			}
			// cach block added to accomodate the cases where a script has called a quit channel_fail_socket_recv_eof("Cannot comunicate to Melmedex Fluent, please check the application logs.");
			catch(Melmedex.Core.Commands.UserReadableFailureException exception)
			{
				// In pending-update mode messages are handled on the listener thread itself.
				// Rethrowing here stops the file listener. Other modes just release the waiting
				// application.
				if (this.ConnectionMode == CommunicatorMode.PendingUpdate) // refresh of LRFinal.0, rethrow to stop.
				{
					throw exception; 
				}
				else
				{
					this.AssociatedApp.UnlockWaitingApplication(this._callbackContext);
				}
			}
			catch(Exception exception)
			{
				this.AssociatedApp.RaiseError(msg,this._callbackContext);
				this.PublishError("Failed in handling Fluent message.", new string[0],displayMessage + ":"+exception.ToString());
			}
		}
		private void linux_processExitObserber(object parameter)
		{
			while(Directory.Exists("/proc/" +this._cortexPID))
			{
				System.Threading.Thread.Sleep(999);
			}
			this.cortexProcessObserver(new object(),new EventArgs());
		}
		private void _socketListener(object parameter)
		{
			NetworkStream stream = new NetworkStream(this._client);
			this._Listener(stream);
		}
		private void _fileListener(string pendingStatusFile)
		{
			FileStream fstream= new FileStream(pendingStatusFile, FileMode.Open, FileAccess.Read);
			this._Listener(fstream);
		}
		/// <summary>
		/// Function : _Listener 
		/// Description : This function is used to process all the messages coming from the Fluent.
		/// The messages may be
		/// 1. Replies for the query sent by Synergy Manager to Fluent.
		/// 2. Messages to context for processing.
		/// For every message it spawns a different thread.
		/// </summary>
		/// <param name="parameter">Parameter this function was started with.</param>
		/// <date> 08/11/2004 </date>
		/// <attribute> none </attribute>
		/// <exception> 
		/// Possible Exceptions are : 
		/// <see cref="CortexCommException"/> 
		/// </exception>
		private void _Listener(Stream stream)
		{
			try
			{
				// Each message is parsed as an XML element fragment in ASCII. The XmlResolver is
				// null so no external entities or DTDs are fetched.
				XmlParserContext context = new XmlParserContext(null,null,null,XmlSpace.None, Encoding.ASCII);
				XmlTextReader reader = new XmlTextReader(stream,XmlNodeType.Element,context);
				reader.XmlResolver = null;
				while(reader.Read())
				{
					if(reader.IsStartElement())
					{
						// If this is a reply, pass the reply back to the proper thread that needs it
						if(reader.Name == ListenerHeader.Reply)
						{
							try
							{
								reader.Read();
								// Replies and waiters both sit on stacks, so the newest reply goes
								// to the newest waiter. With two commands in flight, the reply to
								// the first can reach the second. A reply that arrives with no
								// waiter stays on the stack and is popped by the next SendMessage.
								lock(this._replyMessages)
								{
									this._replyMessages.Push(reader.Value);
									lock(this._replyEvents)
									{
										if(this._replyEvents.Count > 0)
										{
											this._replyEvents.Pop().Set();
										}
									}
								}
								reader.Read(); //pops out the reply end tag
							}
							catch(Exception exception)
							{
								throw new CortexCommException("Could not handle reply from Application.",exception);
							}
						}
						// If this is a journal command add this list to the list of journal commands.
						else if(reader.Name == ListenerHeader.Journal)
						{
							// An empty <journal/> element yields its end tag here, so nothing is
							// recorded. Only non-blank text is added to the journal, and it is
							// added under the root context.
							reader.Read();
							string journalCommand = "unknown";
							try
							{
								if(reader.NodeType != XmlNodeType.EndElement)
								{
									journalCommand = reader.Value.Trim();
									if(journalCommand.Length > 0)
									{
										this.AssociatedApp.AddJournalCommand(journalCommand, this._parentContext);
									}
									reader.Read();
								}
							}
							catch(Exception)
							{
								this.PublishWarning("Error while recording session", new string[0], "Failed to record journal command from Application: \n:" + journalCommand);
							}
						}
						// If this is the process id element record it on the launch side.
						else if(reader.Name == ListenerHeader.PID)
						{
							reader.Read();
							// A PID that is not numeric throws FormatException. That exception is
							// not caught below, so it ends this listener thread.
							this._cortexPID = int.Parse(reader.Value, CultureInfo.InvariantCulture);
							// Scheduler jobs run on cluster nodes, so their PID is neither
							// registered nor watched locally.
							if(string.IsNullOrEmpty(this._schedulerJobID)) //if not a cluster job
							{
								this.AssociatedApp.RegisterProcess(this._cortexPID);
							}
							if(System.Environment.OSVersion.Platform == PlatformID.Unix)
							{
								// in the intel platform we cannot wait. so we should call a separate thread to wait for the process to exist.
								// this will later call the cortex process observer.
								ThreadWrapper pidobserver = new ThreadWrapper(new ParameterizedThreadStart(this.linux_processExitObserber));
								if(string.IsNullOrEmpty(this._schedulerJobID))
								{
									pidobserver.Start();
								}
							}
							else 
							{
								Process fluentProcess = Process.GetProcessById(this._cortexPID);
								fluentProcess.EnableRaisingEvents = true;
								fluentProcess.Exited += new EventHandler(this.cortexProcessObserver);
							}
							reader.Read();
						}
						else if(reader.Name == ListenerHeader.Ready)
						{
							reader.Read();
							this._connectionValid = true;
							this._fluentReadyEvent.Set();
							reader.Read();
						}
                        else if (reader.Name == ListenerHeader.AcleAvailable)
                        {
                                reader.Read();
                                this._acleAvailable = bool.Parse(reader.Value);
                                reader.Read();
                        }
						else if(reader.Name == ListenerHeader.EditorBusy)
						{
							reader.Read();
							this.IsEditorBusy = bool.Parse(reader.Value);
							reader.Read();
						}
						//ModalDialogOpen
						else if(reader.Name == ListenerHeader.ModalDialogOpened)
						{
							reader.Read();
							this.IsModalDialogOpen = bool.Parse(reader.Value);
							reader.Read();
						}
						// If the application is exiting, get out of this parsing loop.
						else if(reader.Name == ListenerHeader.Exit)
						{
							// For a local process, exit cleanup is left to the process watcher.
							// Cluster jobs have no watcher, so cleanup runs here before leaving
							// the loop.
							if(string.IsNullOrEmpty(this._schedulerJobID))
							{
								break;
							}
							else // for cluster jobs call process observer. we need to clear the client flags etc.
							{
								this.cortexProcessObserver(new object(),new System.EventArgs());
								break;
							}
						}
						// For all remaining elements, add them to a parsedInfo struct and spawn a new thread to parse this message.
						else
						{
							Dictionary <string,string> parsedInfo = this._readXmlNode(reader);
							// Handle the command
							if(this.ConnectionMode == CommunicatorMode.PendingUpdate)
							{
								this._handleAppMessage(new CortexMessageInfo(this._callbackContext,reader.Name, parsedInfo));
							}
							else
							{
								ThreadWrapper cortexHandler = new ThreadWrapper(new ParameterizedThreadStart(this._handleAppMessage));
								cortexHandler.Start(new CortexMessageInfo(this._callbackContext,reader.Name, parsedInfo));
							}
						}
					}
				}
			}
			catch(IOException)
			{
			}
			catch(XmlException)
			{
				// Malformed XML is only reported in batch mode. Otherwise an exception is thrown
				// from the listener thread.
				if(this._isBatchMode)
				{
					this.AssociatedApp.RaiseError("Communication with WB failed due to wrong XML format",this._callbackContext);
				}
				else // will in turn be handlded properly
				{
					throw new UserReadableFailureException(
						"WB received ill formated XML data from Fluent.");
				}
				return ;
			}
			finally
			{
				// dispose the memeory of the connection
				stream.Close();
			}
		}
		public void FlushReplyEvents()
		{
			// Consider any cortex command waiting for a reply to have failed because the reader thread is now exiting and the writer thread will never
			// be notified.  Sometimes errors get eaten by the XML Reader, which would leave the command writer waiting
			// for a failure notice.
			string sleepVariability = System.Environment.GetEnvironmentVariable("FLUENT_WB_SM_FLUSH_EVENT_WAIT");
			int sleepTime = 0;
			lock(this._replyEvents) {
				int currentEvents = this._replyEvents.Count;
			}
			// This count is read outside the lock, so a waiter may be added or removed between the
			// check and the sleep. The lock below rechecks the count before anything is signalled.
			if(this._replyEvents.Count > 0)
			{
				//waiting for a reply for 2 seconds.
				if(sleepVariability != null)
				{
					// A non-numeric value makes Convert.ToInt32 throw here. Any value under 5000
					// ms is raised to 5000, so a setting of 1000 still sleeps 5 seconds.
					sleepTime = System.Convert.ToInt32(sleepVariability, CultureInfo.InvariantCulture);
					// 5 seconds is the least value currently, otherwise automated tests always exit at this time
					if(sleepTime < 5000 )
					{
						sleepTime = 5000;
					}
					System.Threading.Thread.Sleep(sleepTime);
				}
				else
				{
					sleepTime = 2000;
					System.Threading.Thread.Sleep(sleepTime);
				}
			}
			lock(this._replyEvents)
			{
				if(this._replyEvents.Count > 0)
				{
					// signal the thread that is waiting on command to continue
					// log all the replies that are to be sent back as error!
					lock(this._replyMessages)
					{
						// The first waiter popped always receives "#t". Each later waiter receives
						// "#f" when FLUENT_WB_SM_FLUSH_EVENT_WAIT is unset and "#t" when it is
						// set. SendMessage treats "#f" as a failed command.
						this._replyMessages.Push("#t");
					}
					this._replyEvents.Pop().Set();
					while(this._replyEvents.Count > 0)
					{
						lock(this._replyMessages)
						{
							// push an error on to the reply stack 
							if (sleepVariability==null)
								this._replyMessages.Push("#f");
							else
								this._replyMessages.Push("#t");
						}
						//signal waiting command.
						this._replyEvents.Pop().Set();
					}

				}
			}
		}
		private void OpenPendingJournalFile()
		{
			if(this._pendingJournalWriter == null)
			{
				if(string.IsNullOrEmpty(this._pendingJournalPath))
				{
					this._pendingJournalPath = ApplicationConfiguration.DefaultConfiguration.GetTempFileName(false);
				}
				this._pendingJournalWriter = new StreamWriter(this._pendingJournalPath);
			}
		}
		private void ClosePendingJournalFile()
		{
			if (this._pendingJournalWriter != null)
			{
				this._pendingJournalWriter.Close();
			}
		}
		private void _Accept(object communicatorInfo)
		{
			CommunicatorStartupInfo startupInfo = communicatorInfo as CommunicatorStartupInfo;
			if(!startupInfo.pendingMode) // ordinary socket connection
			{
				// accept the new client socket.
				this._client = CommunicationManager.Instance.acceptNewClient();
				this._cortexListenerThread = new ThreadWrapper(new ParameterizedThreadStart(this._socketListener));
				this._cortexListenerThread.Start();
				// create the client socket for communicating the errors/messages while reading onto another process
				this._errSocket = CommunicationManager.Instance.acceptNewClient();
				this._connectionMode = CommunicatorMode.Connected; // this is not really required
				this._cortexExitEvent.Reset();
			}
			else // pending connection not done in this mode
			{
				this._client = null;
				this._errSocket = null;
				this._connectionMode = CommunicatorMode.PendingLaunch;
				// Pending launch runs with no live solver. The license is treated as available and
				// the connection as valid, so commands can still be journaled.
				this._acleAvailable = true;
				this._connectionValid = true;
			this.OpenPendingJournalFile();
							
			this._cortexExitEvent.Reset(); // so that when fluent is manually quit after pending connection, WB will not hang in terminate.
			}
			// Throwing error from here will break things.
			startupInfo.acceptEvent.Set();
		}
		#endregion

        #region IEventObserver implemention
        /// <summary>
        /// Function : Receive
        /// Description : This function is used to receive the events from the framework.
        /// </summary>
        /// <date> 27/10/2004 </date>
        /// <attribute> none </attribute>
        /// <revision> none </revision>
        public void Receive(IEvent eventInformation)
        {
	        string source = "cortex:" + this._cortexPID;
		// License release is asked of the solver only if the request came from another session,
		// the solver is connected and idle, and no lock is held.
		if (eventInformation.Source != source && this._connectionValid && this._client != null && !this.IsEditorBusy && !this.IsModalDialogOpen)
		{
			if(this._fluentLockCount == 0)
			{
			try
			{
				// The UI lock is taken for the release command. The lock count is 0 here, so the
				// message is always sent, and the unlock follows.
				using(this.GetApplicationLock)
				{
					string msg = "(wb-try-release-acle)";
					this.SendMessage(msg, Message.Format("An error occurred in FLUENT when requesting release of license"));
				}
				}
				// Should not throw cortex exception for message failures here as we are just trying to shutdown Fluent.
				catch(Exception)
				{
					// nothing to do
				}
			}
            }
        }
        #endregion
    }
}
