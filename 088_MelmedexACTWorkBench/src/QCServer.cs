#region

using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Security.Permissions;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Application;
using Melmedex.Utilities;

#endregion

namespace Melmedex.ACT.WorkBench
{
    public class QCServer : IDisposable
    {
        readonly int _serverPort;
        readonly QCServices _remoteServices;
        readonly string _filename;
        ObjRef _remoteRef;
        TcpChannel _serverChannel;

        public QCServer()
        {
            // - Register a channel supporting Serialized methods over TCP.
            // - Register a service that other processes can connect to.
            IDictionary properties = new Hashtable();
            properties["port"] = 0;
            properties["name"] = "ACTServer";
            // Only processes on this machine may connect to the service.
            properties["rejectRemoteRequests"] = true;

            var serverProvider = new BinaryServerFormatterSinkProvider
                {
                    TypeFilterLevel = TypeFilterLevel.Full
                };
            var clientProvider = new BinaryClientFormatterSinkProvider();

            var channel = new TcpChannel(properties, clientProvider, serverProvider);
            ChannelServices.RegisterChannel(channel, false);
            var store = (ChannelDataStore)channel.ChannelData;

            var uri = new Uri(store.ChannelUris[0]);
            _serverPort = uri.Port;
            _serverChannel = channel;

            Process p = Process.GetCurrentProcess();

            string directory = ApplicationConfiguration.DefaultConfiguration.GetTempPath();
            _filename = string.Format("{1}{0}OBRITEC_{2}.port", Path.DirectorySeparatorChar, directory, p.Id);
            var sw = new StreamWriter(_filename, false);
            sw.WriteLine("{0}", _serverPort);
            sw.Close();

            _remoteServices = new QCServices();
            // Registers an object as a well-known object so that clients can activate it using a client activated object.
            string service = string.Format("tcp://localhost:{0}/QCServices.rem", _serverPort);
            var uriServices = new Uri(service);
            string castRemoteProxyTypeName = uriServices.LocalPath;
            _remoteRef = RemotingServices.Marshal(_remoteServices,
                                                  castRemoteProxyTypeName.Substring(1, castRemoteProxyTypeName.Length - 1),
                                                  typeof (IQCServices));
        }

        #region IDisposable Members
        public void Dispose()
        {
            if (_filename != null)
            {
                var file = new FileInfo(_filename);
                if (file.Exists)
                    file.Delete();
            }

            if (_serverChannel != null)
            {
                _serverChannel.StopListening(null);
                RemotingServices.Disconnect(_remoteServices);
                ChannelServices.UnregisterChannel(_serverChannel);

                _serverChannel = null;
            }
            _remoteRef = null;
        }

        #endregion
    }

    public class QCServices : MarshalByRefObject, IQCServices
    {
        #region Messages

        [SecurityPermissionAttribute(SecurityAction.Demand, Flags = SecurityPermissionFlag.Infrastructure)]
        public override object InitializeLifetimeService()
        {
            // The .NET runtime environment activates the LifetimeServices.LeaseLifeTime base system 
            // object for 5 minutes. In order to dispense of the 5min timeout constraint (and the  
            // generated exception), we need relieve the server from its obligation to support a  
            // lifetime service/lease. An overidden version of System.Object.InitializeLifetimeService  
            // returns null, implying that this object has an infinite lifetime.  
            return null;
        }

        #endregion

        #region Old Code From Another Class

        internal Melmedex.Core.Commands.IFullContext Context
        {
            get { return Addin.Context; }
        }

        internal Addin ActAddin
        {
            get { return (Addin)Context.AddinManager.GetAddin(typeof(Addin).FullName); }
        }

        #region Commands

        /// <summary>
        /// This function invokes the <see cref="ReloadExtensionsCommand"/> to reload all extensions.
        /// </summary>
        public void ReloadExtensionsCommand()
        {
            Commands.ReloadExtensionsCommand.InvokeAndWait(Context);
        }

        #endregion

        #region Commands - Transient

        /// <summary>
        /// This function invokes the <see cref="ReloadOneExtensionCommand"/> to reload one extension.
        /// </summary>
        /// <param name="uniqueId">Provides the unique id.</param>
        /// <param name="version">Provides the version.</param>
        /// <param name="format">Provides the format.</param>
        /// <param name="readXml">Provides the flag if the xml should be read.</param>
        public void ReloadOneExtensionCommand(string uniqueId, string version, string format, bool readXml)
        {
            Commands.ReloadOneExtensionCommand.InvokeAndWait(Context, uniqueId, version, format, readXml);
        }

        /// <summary>
        /// This function invokes the ActivateNextStepCommand to active the next wizard step.
        /// </summary>
        public void ActivateNextWizardStep(Melmedex.ACT.Core.Wizards.Wizard wizard)
        {
            Commands.ActivateNextStepCommand.InvokeAsync(Context, wizard);
        }

        /// <summary>
        /// This function invokes the ActivatePreviousStepCommand to active the previous wizard step.
        /// </summary>
        public void ActivatePreviousWizardStep(Melmedex.ACT.Core.Wizards.Wizard wizard)
        {
            Commands.ActivatePreviousStepCommand.InvokeAsync(Context, wizard);
        }

        /// <summary>
        /// This function invokes the StopCurrentWizardOnExitCommand to stop the current wizard
        /// on exit.
        /// </summary>
        public void StopCurrentWizardOnExit()
        {
            Commands.StopCurrentWizardOnExitCommand.InvokeAsync(Context);
        }

        /// <summary>
        /// This function invokes the ExitCurrentWizardCommand to exit the current wizard.
        /// </summary>
        public void ExitCurrentWizard()
        {
            Commands.ExitCurrentWizardCommand.InvokeAsync(Context);
        }

        #endregion
        #endregion

        #region Journaling (blocking)
        public System.Collections.Generic.Dictionary<string, object> ExecuteJournalCommand(string command, System.Collections.Generic.Dictionary<string, object> args, System.Collections.Generic.List<string> retNames)
        {
            System.Collections.Generic.Dictionary<string, object> rets = null;

            if (Melmedex.UI.UIManager.IsRunningInteractively)
            {
                // As this command can modify parameters, we must ensure that it will not be running while the workbench is performing some data model operations.
                // The easiest way to do it is to allow journal commands only in the idle state, so queue the command in the operation delegate to the UI thread
                Melmedex.UI.UIManager.Instance.InvokeOperation("execute_command", () =>

                        {
                        if (retNames != null)
                        {
                            rets = new System.Collections.Generic.Dictionary<string, object>();
                            foreach (string s in retNames)
                                rets.Add(s, null);
                        }

                        var app = ApplicationRepository.GetApplication("Project");
                        app.ExecuteCommand("", command, args, rets);
                    });


            }
            else
            {
                if (retNames != null)
                {
                    rets = new System.Collections.Generic.Dictionary<string, object>();
                    foreach (string s in retNames)
                    {
                        rets.Add(s, null);
                    }
                }

                var app = ApplicationRepository.GetApplication("Project");
                app.ExecuteCommand("", command, args, rets);

            }
            return rets;
        }

        public void ExecuteJournalCommandAsync(string command, System.Collections.Generic.Dictionary<string, object> args)
        {
            // only execute journal commands in idle state since they might modify the data model
            if (Melmedex.UI.UIManager.IsRunningInteractively)
            {
                // As this command can modify parameters, we must ensure that it will not be running while the workbench is performing some data model operations.
                // The easiest way to do it is to allow journal commands only in the idle state, so queue the command in the operation delegate to the UI thread
                Melmedex.UI.UIManager.Instance.InvokeOperationAsync("execute_command", () =>
                    {
                        var app = ApplicationRepository.GetApplication("Project");
                        app.ExecuteCommand("", command, args);
                    });
            }
            else
            {
                var app = ApplicationRepository.GetApplication("Project");
                app.ExecuteCommand("", command, args);
            }

        }
        #endregion

        #region Queries

        /// <summary>
        /// This function fills a buffer with the extension manager data for the given context.
        /// </summary>
        /// <param name="context">Provides the context.</param>
        /// <returns>Returns the buffer, or null if no manager is available.</returns>
        public byte[] GetExtensionManagerBufferQuery(string context)
        {
            var manager = ActAddin.Manager;
            if (manager == null)
                return null;

            int size = manager.ExtensionManager.PrepareBuffer(context);
            var buffer = new byte[size];
            manager.ExtensionManager.FillBuffer(buffer);
            return buffer;
        }

        #region Old Code From Another Class
        /// <summary>
        /// This function invokes the GetDebugModeQuery to ask for the debug mode.
        /// </summary>
        /// <returns>Returns true if the debug is enable, otherwise false.</returns>
        public bool GetDebugModeQuery()
        {
            return Queries.GetDebugModeQuery.InvokeAndWait(Context);
        }

        /// <summary>
        /// This function invokes the SynchronizeLogQuery to synchronize the log.
        /// </summary>
        public string SynchronizeLogCommand(
            Core.Messages.SynchronizeAction action, Core.Messages.LogStatus status, string message)
        {
            return Queries.SynchronizeLogQuery.InvokeAndWait(Context, action, status, message);
        }

        #endregion

        public string GetACTFolderQuery()
        {
            return Context.Project.FileManager.GetActiveDesignPointDirectoryPath();
        }

        /// <summary>
        /// This function return the user language for the messages.
        /// </summary>
        public string GetUserLanguage()
        {
            return ApplicationConfiguration.GetMelmedexLocaleEnvironment();
        }
        #endregion

        #region Events
        /// <summary>
        /// This function forwards the saving of a database to the native manager
        /// in order to synchronize the data model with the saved file.
        /// </summary>
        /// <param name="filename"> the name of the saved file </param>
        public void DatabaseSaved(string filename)
        {
            var manager = ActAddin.Manager;
            if (manager == null)
                return;
            manager.DatabaseSaved(filename, Context);
        }
        #endregion

        #region Extensions attributes
        public void SendExtensionAttribute(string extensionName, string attrName, object attrValue)
        {
            lock (Addin.MagicKey)
            {
                if (!Addin.Contexts.ContainsKey("Project"))
                    return;
                Extension extension = Addin.Contexts["Project"].Extensions.FirstOrDefault(ext => ext.Name == extensionName);
                if (extension != null)
                    extension.Attributes.SetValue(attrName, attrValue);
            }
        }

        /// <summary>
        /// This function gets the attributes for the extension.
        /// </summary>
        public Melmedex.ACT.Core.Utilities.AttributeCollection GetExtensionAttributes(string serializedIdentifier)
        {
            lock (Addin.MagicKey)
            {
                if (!Addin.Contexts.ContainsKey("Project"))
                    return null;

                Melmedex.ACT.Core.DefinitionIdentifier identifier = new Melmedex.ACT.Core.DefinitionIdentifier();
                identifier.Deserialize(serializedIdentifier);

                var ext = Addin.Contexts["Project"].Extensions.FirstOrDefault(extension => extension.Identifier.IsEqual(identifier, true, true));

                if (ext != null)
                {
                    return ((Melmedex.ACT.Core.Utilities.AttributeCollection)ext.Attributes).Clone();
                }
            }

            return null;
        }

        #endregion

        public bool IsFeatureEnabled(string featureName)
        {
            return Queries.GetFeatureEnabledQuery.InvokeAndWait(this.Context, featureName);
        }

        #region Wizards data

        /// <summary>
        /// This function retrieves all wizards data.
        /// </summary>
        public byte[] GetWizardsData()
        {
            lock (Addin.MagicKey)
            {
                if (!Addin.Contexts.ContainsKey("Project"))
                    return null;

                return Addin.WizardsManager.SaveToBuffer();
            }
        }
        
        #endregion

        #region Applications Management

        /// <summary>
        /// Registers a remote application.
        /// </summary>
        public void RegisterRemoteApplication(string id, Core.ExtensionAPI api)
        {
            ApplicationRepository.RegisterRemoteApplication(id, api);
        }

        /// <summary>
        /// Unregister an application
        /// </summary>
        public void TryUnregisterRemoteApplication(string id)
        {
            ApplicationRepository.UnregisterRemoteApplication(id);
        }

        #endregion
    }
}
