/*
 * Links this application process to an AppBuilder IDE over .NET remoting. AppBuilderConnectionPort
 * publishes and reads the IDE's URI through an environment variable. AppBuilderClientService
 * marshals itself on construction, then creates a remote Services object, either toward a given
 * URI or waiting for the server. After FinalizeConnection receives the IDE's service, it forwards
 * log messages and journal events there and loads a temporary IDE extension. UpdateIDEExtension
 * replaces that extension's XML and loads or reloads it, while Disconnect disposes the services,
 * notifies the IDE, unloads the extension and raises Disconnected.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Melmedex.ACT.AppBuilder.Utils;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Core.CallbackEditor.Journaling;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.Remoting;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Core.Xml;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interop;
using System.Diagnostics;

namespace Melmedex.ACT.Core.ConnectionServices
{
    public static class AppBuilderConnectionPort
    {
        public static string URIEnvironementVariableName = "__APP_BUILDER_URI__";

        public static void Close()
        {
            SetURI(null);
        }

        /// <summary>
        /// The value is written at both Process and User scope. Passing null deletes the variable
        /// in both scopes, which is how Close works.
        /// </summary>
        public static void SetURI(string uri)
        {
            Environment.SetEnvironmentVariable(URIEnvironementVariableName, uri, EnvironmentVariableTarget.Process);
            Environment.SetEnvironmentVariable(URIEnvironementVariableName, uri, EnvironmentVariableTarget.User);
        }

        public static bool IsOpen()
        {
            return GetURI() != null;
        }

        /// <summary>
        /// The User-scope value takes precedence, and the Process value is used only when it is
        /// null or empty. IsOpen treats any non-null result as open.
        /// </summary>
        public static string GetURI()
        {
            // First we'll try to get the variable in User scope.
            var uriUserScope = Environment.GetEnvironmentVariable(URIEnvironementVariableName, EnvironmentVariableTarget.User);
            if (string.IsNullOrEmpty(uriUserScope))
            {
                // If nothing is found in User scope we'll take the variable in Processes scope.
                return Environment.GetEnvironmentVariable(URIEnvironementVariableName, EnvironmentVariableTarget.Process);
            }
            return uriUserScope;
        }
    }

    public class AppBuilderClientService : ACTMarshalByRefObject, IAppBuilderClientService
    {
        /// <summary>
        /// Manager and ApplicationApi are read through this field, so replacing it with
        /// SetApplicationContext changes both.
        /// </summary>
        private ApplicationContext _context;
        private Manager Manager { get { return _context.Manager; } }
        private ApplicationAPI ApplicationApi { get { return _context.ApplicationAPI; } }
        /// <summary>
        /// A non-null value is what IsConnected reports as connected.
        /// </summary>
        private Services _services;
        /// <summary>
        /// Holds the same delegate instance so it can later be detached from Log.NewMessagePosted.
        /// </summary>
        private Log.NewMessageEventHandler _newMessage;

        public string Name { get; private set; }
        public IAppBuilderService AppBuilderService { get; private set; }
        public ProductEnum Product { get; private set; }

        public bool IsConnected
        {
            get { return _services != null; }
        }

        /// <summary>
        /// A new Guid is added to the name so each instance registers under a distinct service
        /// name. The log handler is only created here; FinalizeConnection attaches it.
        /// </summary>
        public AppBuilderClientService(ApplicationContext applicationContext)
        {
            _context = applicationContext;
            ApplicationContext realApplicationContext = GetRealApplicationContext();

            Name = realApplicationContext.Name + Guid.NewGuid();
            Product = ProductUtils.StringToEnum(realApplicationContext.Name);
            SetApplicationContext(applicationContext);

            System.Runtime.Remoting.RemotingServices.Marshal(this, GetType().Name, GetType());
        
            //We want to send log messages to AppBuilder logs when these messages are sended to the IDE's console.
            Log.NewMessageEventHandler newMessage = delegate(object sender, NewMessageEventArgs args)
            {
                if (AppBuilderService != null)
                {
                    AppBuilderService.OnProcuctNewLog(args.LogStatus, Product + " : " + args.Message);
                }
            };

            _newMessage = newMessage;
        }

        /// <summary>
        /// Uses the context of the application registered as "Study" when there is one, otherwise
        /// this instance's context.
        /// </summary>
        private ApplicationContext GetRealApplicationContext()
        {
            ApplicationAPI app = ApplicationRepository.GetApplication("Study");
            return app != null ? app.ApplicationContext : _context;
        }

        public void SetApplicationContext(ApplicationContext applicationContext)
        {
            _context = applicationContext;
        }

        /// <summary>
        /// An existing connection is torn down first, which also unloads the IDE extension and
        /// raises Disconnected. This object is then registered at its own remoting server URI.
        /// </summary>
        public void ConnectToServer(string uri)
        {
            if (_services != null)
            {
                Disconnect();
            }

            _services = Services.CreateServices(uri, "Remote", false);
            string address  = GetUri().ToString();

            _services.ServiceRegistration.RegisterService(Name + "_AppBuilderServices", this, address);
        }

        public event EventHandler Connected;
        /// <summary>
        /// Connected is raised before AppBuilderService is assigned. Detaching and re-adding the
        /// log handler keeps it attached once if this runs more than once.
        /// </summary>
        public void FinalizeConnection(IAppBuilderService appBuilderService)
        {
            if (Connected != null)
            {
                Connected(this, EventArgs.Empty);
            }

            AppBuilderService = appBuilderService;
            Log.NewMessagePosted -= _newMessage;
            Log.NewMessagePosted += _newMessage;
            IExtensionDefinition ext = GetIDEExtension();
            if (!ext.Loaded)
            {
                Manager.GetLoadServices().LoadExtension(ext);
            }
        }

        /// <summary>
        /// Like ConnectToServer but with no URI and no service registration.
        /// </summary>
        public void WaitConnectionFromServer()
        {
            if (_services != null)
            {
                Disconnect();
            }

            _services = Services.CreateServices(null, "Remote", false);
        }

        public event EventHandler Disconnected;
        /// <summary>
        /// Each step is guarded so this can run when only partly connected. The extension unload
        /// and the Disconnected event always happen.
        /// </summary>
        public void Disconnect()
        {
            if (_services != null)
            {
                _services.Dispose();
                _services = null;
            }
            if (AppBuilderService != null)
            {
                AppBuilderService.Disconect(this);
                AppBuilderService = null;
            }
            Log.NewMessagePosted -= _newMessage;
            IExtensionDefinition ext = GetIDEExtension();

            Manager.GetLoadServices().UnloadExtension(ext);

            if (Disconnected != null)
            {
                Disconnected(this, EventArgs.Empty);
            }
        }

        public void SendMessage(string msg)
        {
            Log.WriteMessage("AppBuilder : " + msg);
        }

        /// <summary>
        /// Null means recording is not available. Start and Stop return the JournalCode whose
        /// events are hooked and unhooked.
        /// </summary>
        protected virtual IJournalRecorder JournalRecorder
        {
            get
            {
                return Manager.GetJournalRecorder();
            }
        }

        public void StartRecording()
        {
            if (JournalRecorder != null)
            {
                JournalCode jc = JournalRecorder.Start();
                jc.CommandAdded += OnCommandAdded;
                jc.ParameterAdded += OnParameterAdded;
            }
        }

        public void StopRecording()
        {
            if (JournalRecorder != null)
            {
                JournalCode jc = JournalRecorder.Stop();
                jc.CommandAdded -= OnCommandAdded;
                jc.ParameterAdded -= OnParameterAdded;
            }
        }

        /// <summary>
        /// Forwards the parameter to the IDE, so AppBuilderService must be set while recording.
        /// </summary>
        private void OnParameterAdded(object sender, ParameterAddedEventArgs e)
        {
            AppBuilderService.AddParameter(e.ParameterInfo);
        }

        private void OnCommandAdded(object sender, CommandAddedEventArgs e)
        {
            AppBuilderService.AddCommand(e.CommandInfo);
        }

        public IExtensionDefinition GetIDEExtension()
        {
            // Requires the manager's ExtensionManager to be an _ExtensionManagerClass.
            return ((_ExtensionManagerClass)Manager.ExtensionManager).GetTempExtension();
        }

        /// <summary>
        /// Resets the reader, then reloads the extension on the UI thread and asks each remote
        /// application to reload. A failure in one remote is logged and the others still run.
        /// </summary>
        private void ReloadIDEExtension()
        {
            IExtensionDefinition ext = GetIDEExtension();
            ExtensionReader er = Manager.GetExtensionReader(ext);
            er.Reset();
            var rl = Manager.GetReloadServices();
            if (rl != null)
            {
                ApplicationApi.UICallDelegate(() => rl.ReloadExtension(ext, false));
                foreach (ExtensionAPI extApi in ApplicationRepository.GetRemoteApplications())
                {
                    try
                    {
                        extApi.ReloadExtensions();
                    }
                    catch (Exception e)
                    {
                        Log.WriteError(e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// The XML is parsed and written back, so Content holds the re-serialized model. The reader
        /// gets the new model before the extension is loaded or reloaded.
        /// </summary>
        public void UpdateIDEExtension(string extensionFolder, string xml)
        {
            // Create the extension
            var ext = GetIDEExtension();
            ExtensionReader extensionReader = Manager.GetExtensionReader(ext);
            var extension = XmlReaders.ReadXml<XmlDataModel.Extension>(xml);
            ext.Content = XmlWriters.WriteXml(extension);
            extensionReader.SetOriginalDataModel(extension);
            ext.Folder = extensionFolder;

            if (!ext.Loaded)
            {
                Manager.GetLoadServices().LoadExtension(ext);
            }
            else
            {
                ReloadIDEExtension();
            }
        }

        /// <summary>
        /// AppBuilderService is cleared first, so Disconnect does not call back into the IDE's
        /// Disconect.
        /// </summary>
        public void FinalizeDisconnection()
        {
            AppBuilderService = null;
            Disconnect();
        }

        public Uri GetUri()
        {
            // Returns null when not connected.
            return _services != null ? _services.RemotingServerUri : null;
        }

        public void OpenLog()
        {
            var renderer = ApplicationApi.UIRenderer;
            renderer.UICallDelegate(() => UILauncher.OpenLog(renderer));
        }

        public void OpenConsole()
        {
            var renderer = ApplicationApi.UIRenderer;

            // Runs on the UI thread and passes the real context's Extension whose Definition is
            // the IDE extension, or null if none matches.
            renderer.UICallDelegate(() =>
            {
                IExtensionDefinition ext = GetIDEExtension();
                Extension extension = null;
                ApplicationContext realApplicationContext = GetRealApplicationContext();

                if (ext != null)
                {
                    extension = realApplicationContext.Extensions.FirstOrDefault(e => e.Definition == GetIDEExtension());
                }
                UILauncher.OpenConsole(renderer, realApplicationContext, extension);
            });
        }
    }
}
