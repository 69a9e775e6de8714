using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.FEModeler.Core.DataModel;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Core.ServiceProviders;
using Melmedex.UI;
using Melmedex.Utilities;
using Melviren.FEModeler.RemoteItf;
using Melviren.IPC.Remoting.Common;
using Melviren.IPC.Remoting.Server;
using System;
using System.IO;

namespace Melmedex.FEModeler.Core.Commands
{
    [Command("Start", Namespace = "FEModeler", Exposure = ExposureLevel.Internal)]
    public class StartCommand : FEMCommand
    {
        /// <summary>
        /// The container from which the Editor must be launched.
        /// </summary>
        [Parameter()]
        public DataContainerReference Container;

        /// <summary>
        /// An optional boolean (true by default) which indicates if the Editor must be launched in Interactive mode (with a GUI so that the User can intreact with it). 
        /// If the boolean is false, the Editor is run in Batch mode.
        /// </summary>
        [Parameter(Default = true, IsOptional = true)]
        public bool Interactive;

        /// <summary>
        /// An optional object that represents the Connection object created after the starting of the Editor.
        /// </summary>
        [Parameter(Default = null, IsOptional = true)]
        public Output<object> ConnectionObject;

        /// <summary>
        ///  The Start command will start the FEModeler application for a given container in either Interactive mode or Batch mode.
        /// </summary>
        /// <param name="context"></param>
        public override void ExecuteCommand(IFullContext context)
        {
            Addin.SetCommandContext(context.CreateCallbackContext());
            ServerToClientConnection serverCon = new ServerToClientConnection();
            EditorConnection currentCon = Addin.GetFEMEditorConnection(context, Container);

            // An editor that is already initialized and running for this container is reused, so a
            // second Start returns without launching another process.
            if(currentCon != null && currentCon.IsInitialized && currentCon.IsRunning)
            {
                Output.SetIfNotNull(ConnectionObject, currentCon);
                return;
            }

            DataReference modelRef = Addin.GetFEMModel(context, Container);
            var femHash = DataModelHelper.GetProperty<string>(context, modelRef, "FEMHash");

            // The handler must be attached before OpenClientAndConnect, because that call raises
            // OnStartClient to fill in the process start info.
            serverCon.OnStartClient += femodelerConnection_OnStartClient;

            ConnectionResult errorCode = ConnectionResult.OpenFailure;
            // On Unix the connect wait is bounded at five minutes; elsewhere the library's default
            // timeout applies.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                errorCode = serverCon.OpenClientAndConnect(TimeSpan.FromMinutes(5)); // 5 min timeout
            }
            else
            {
                errorCode = serverCon.OpenClientAndConnect();
            }

            if (errorCode != ConnectionResult.Success)
            {
                // A timeout gets its own message; every other non-success result falls through to
                // the general one.
                if (errorCode == ConnectionResult.OpenTimeout)
                {
                    throw new AddinUserException(Melmedex.Core.Locale.Message.Format("The FE Modeler Editor could not be opened because the timeout was reached."));
                }

                throw new AddinUserException(Melmedex.Core.Locale.Message.Format("The FE Modeler Editor could not be opened."));
            }

            var editorConnWrapper = ((serverCon as Connection).Connect(typeof(IFEModelerHelper)) as IFEModelerHelper);
            // Editor members are called right after this, so remoting must be fully up first.
            editorConnWrapper.WaitForRemotingInitialization();

            // A connection object is created and registered only the first time; an existing one
            // that has stopped is reinitialized below with the new process and wrapper.
            if (currentCon == null)
            {
                var coreContainer = context.Project.GetContainerObject(Container, Internal.szMagicKey) as DataObjectContainer;
                using (context.ContainerWriteLock(Container))
                {
                    currentCon = new EditorConnection("FEMEditorConnection", coreContainer);
                }
                string key = Addin.CreateKey(context, femHash);
                Addin.EditorConnectionManager.Add(key, currentCon);
            }

            // Initialize must come before the ModelHash write and the CallEditorMember calls,
            // which go through this connection.
            currentCon.Initialize(femHash, editorConnWrapper, serverCon);

            // put ModelHash into the DataModel of FEMSetup.betamodel
            DataModelHelper.SetProperty<string>(context, currentCon.GetDataReference(), "ModelHash", femHash);

            string dirName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, Container);

            // A trailing separator is appended so the editor can concatenate file names directly
            // onto both folders.
            string tmpDir = context.Project.FileManager.GetActiveAddinDirectoryPath(dirName, "FEModeler") + Path.DirectorySeparatorChar;
            string userDir = context.Project.FileManager.GetUserFilesDirectoryPath() + Path.DirectorySeparatorChar;
            currentCon.CallEditorMember("TemporaryDirectory", tmpDir);
            currentCon.CallEditorMember("UserFilesDirectory", userDir);
            // Preferences are pushed again after the handler is registered so a restarted editor
            // receives them.
            Addin.RegisterNewEventHandler(currentCon);

            //This was added because if FEModeler re-starts, the properties are lost.
            Addin.PreferenceHandler.FirePreferencesChanged(context);

            //Here, we register FEModeler with the ProcessMonitor
            //So, the wb won't close when FEMEditor is open.
            Singleton<ProcessMonitor>.Instance.RegisterExternalProcess(serverCon.ClientProcess);

            BusySwitcher.PublishEditorConnection(currentCon, Container);
            Output.SetIfNotNull(ConnectionObject, currentCon);
            // The busy counter is cleared only after the connection is published to BusySwitcher.
            currentCon.CallEditorMember("RemoveOverallBusyCounter");
            // The read-only check runs only after the editor is connected and initialized, so in
            // batch mode a missing license kills the just-started process before the error is
            // raised; interactive sessions stay open read-only.
            if (!Interactive && currentCon.IsReadOnlyMode)
            {
                ExitInvoker.InvokeAndWait(context, Container, ExitCommand.ExitOptions.Kill);
                throw new AddinUserException(Melmedex.Core.Locale.Message.Format("The FE Modeler Editor couldn't be opened because the appropriate license couldn't be retrieved."));
            }
        }

        private void femodelerConnection_OnStartClient(IServerToClientConnection sender, StartClientEventArgs eventArgs)
        {
            string exeFilePath = getWBExeFilePath();
            //Start FEModeler
            string args = "-FEModeler -nosplash -notabctrl -port " + eventArgs.PortToConnectTo;

            // On Windows an encrypted key is added as the -wbkey argument; Unix launches omit it.
            if (!(Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.IsUnix))
            {
                CryptoHelper cryptoHelp = new CryptoHelper();
                string key = cryptoHelp.GenerateKey();
                string encString = cryptoHelp.Encrypt(key);

                //wbkey argument is the only way to pass encrypted key.
                args = args + " -wbkey " + encString;
            }

            // Batch mode adds -b and flags the process as batch so it runs without a window.
            if (!Interactive)
            {
                args += " -b";
                eventArgs.BatchProcess = true;
            }

            eventArgs.ProcessStartInfo.Arguments = args;

            // Unix starts the .workbench launcher under the install folder instead of the
            // executable.
            if (Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.IsUnix)
            {
                // path to new launcher - .workbench 
                string pathToLauncher = PathHelper.InstallDirectory;
                pathToLauncher = Path.Combine(pathToLauncher, "aisol");
                pathToLauncher = Path.Combine(pathToLauncher, ".workbench");
                eventArgs.ProcessStartInfo.FileName = pathToLauncher;
            }
            else
            {
                eventArgs.ProcessStartInfo.FileName = exeFilePath;
            }

            // UseShellExecute is off so the process is started directly with the arguments and
            // working directory set here.
            eventArgs.ProcessStartInfo.UseShellExecute = false;
           eventArgs.ProcessStartInfo.WorkingDirectory = PathHelper.MelmedexWBBinDirectory;
        }

        /// <summary>
        /// Gets path of MelmedexWBU.exe make it read to for starting the process
        /// </summary>
        /// <returns></returns>
        private string getWBExeFilePath()
        {
            string exePath = PathHelper.MelmedexWBBinDirectory;
            exePath = Path.Combine(exePath, "MelmedexWBU.exe");
            // The path is wrapped in quotes, so it holds up when the install folder contains
            // spaces.
            exePath = "\"" + exePath + "\"";
            return exePath;
        }
 
        public override void ValidateArguments(IFullContext context)
        {
            string containerType = context.Project.GetContainerType(Container);
            if (!containerType.Equals("Melmedex.FEModeler.Core.Addin:FEMSetup"))
            {
                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }
    }
}
