using System;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using System.Diagnostics;
using Melviren.AQWA.RemoteItf;
using Melviren.IPC.Remoting.Server;
using Melviren.IPC.Remoting.Common;
using System.Collections.Generic;

namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// Start AQWA command will start AQWA editor
    /// </summary>
    [Command(
        "Start",
        Namespace = "AQWA",
        Exposure = ((Melmedex.Core.DataSpecs.ExposureLevel)(((long)(((Melmedex.Core.DataSpecs.ExposureLevel.API | Melmedex.Core.DataSpecs.ExposureLevel.FriendlyName) 
                        | Melmedex.Core.DataSpecs.ExposureLevel.Internal))))))]
    public class Start : ICommand
    {
        [Parameter(Default = null, IsOptional = true, IsReturnValue = false)]
        public Output<object> workbenchConnection = null;

        [Parameter(Default = null, IsOptional = true, IsReturnValue = false)]
        public Output<object> aqwaCallBack = null;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_ = null;

        public void Execute(IFullContext context)
        {
            CoreAddin.SetCommandContext(context.CreateCallbackContext());

            ServerToClientConnection aqwaConnection = null;

            // Create a Melmedex.IPC.Remoting.Connection object
            aqwaConnection = new ServerToClientConnection();

            // Associate a method with the OnStartClient event.

            aqwaConnection.OnStartClient += new StartClientEventHandler(AQWAConnection_OnStartClient);

            // Associate a method with the OnSetupConnection event.

            aqwaConnection.OnSetupConnection += new SetupConnectionsEventHandler(AQWAConnection_OnSetupConnection);

            // Trigger the server to start a Client process thats connects back
            // to this server.
            ConnectionResult result = ConnectionResult.NotConnected;

            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                result = aqwaConnection.OpenClientAndConnect(new TimeSpan(TimeSpan.TicksPerSecond * 300));
            }
            else
            {
                result = aqwaConnection.OpenClientAndConnect();
            }

            if (result != ConnectionResult.Success)
            {
                return;
            }

            if (workbenchConnection != null)
            {
                workbenchConnection.Set(aqwaConnection);
            }
        }

        /// <summary>
        /// Method associated with the OnStartClient event. This method starts the client
        /// application.
        /// </summary>
        /// <param name="sender">Reference to the MelvirenIPCServerToClientConnection that triggered this event.</param>
        /// <param name="eventArgs">Arguments further describing this event.</param>
        private void AQWAConnection_OnStartClient(IServerToClientConnection sender, StartClientEventArgs eventArgs)
        {
            string strArgs = null;

            string clientFile = getWBExeFilePath();

            strArgs = "-" + StartupApplet.AQWAApplet.ToString() + " -nosplash -notabctrl" + " -port " + eventArgs.PortToConnectTo.ToString();

            eventArgs.ProcessStartInfo.Arguments = strArgs;
            eventArgs.ProcessStartInfo.FileName = clientFile;
            eventArgs.ProcessStartInfo.UseShellExecute = false;

            string res =eventArgs.ProcessStartInfo.EnvironmentVariables["PATH"];
            var splitRes = res.Split(new char[] { ';' },StringSplitOptions.RemoveEmptyEntries);
            List<string> allApplicablePaths = new List<string>();
            foreach(var item in splitRes)
            {
                if (item.IndexOf("framework", StringComparison.OrdinalIgnoreCase) < 0)
                {
                    allApplicablePaths.Add(item);
                }
            }

            eventArgs.ProcessStartInfo.EnvironmentVariables["PATH"] = string.Join(";", allApplicablePaths.ToArray());

            // Set up the working directory. Child will inherit
            eventArgs.ProcessStartInfo.WorkingDirectory = PathHelper.MelmedexWBBinDirectory;
        }


        private static string getWBExeFilePath()
        {
            string clientFile = Path.Combine(PathHelper.MelmedexWBBinDirectory, "MelmedexWBU.exe");
            clientFile = string.Format("\"{0}\"", clientFile);
            return clientFile;
        }


        /// <summary>
        /// Event called after OnStartClient is called. The job of this method
        /// is to setup the connectin between the Client and Server processes.
        /// </summary>
        /// <param name="sender">Reference to the MelvirenIPCServerToClientConnection that triggered this event.</param>
        /// <param name="args">Arguments further describing this event.</param>
        private void AQWAConnection_OnSetupConnection(IServerToClientConnection sender, SetupConnectionEventArgs args)
        {
            var aqwaHelper = new AQWACallbackHelper();

            aqwaHelper.SetCommandContext(CoreAddin.GetCommandContext());

           
            //Create a connection between the client and server
            sender.MarshalObject(aqwaHelper, typeof(IAQWACallbackHelper));

            if (aqwaCallBack != null)
            {
                aqwaCallBack.Set(aqwaHelper);
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Output<object> workbenchConnection, Output<object> aqwaCallBack) {
            Start command = new Start();
            command.SetworkbenchConnection(workbenchConnection);
            command.SetaqwaCallBack(aqwaCallBack);

            return context.InvokeAsync(command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Output<object> workbenchConnection, Output<object> aqwaCallBack) {
            Start command = new Start();
            command.SetworkbenchConnection(workbenchConnection);
            command.SetaqwaCallBack(aqwaCallBack);

            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;

            context.InvokeAsync(configuration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, Output<object> workbenchConnection, Output<object> aqwaCallBack) {
            Start command = new Start();
            command.SetworkbenchConnection(workbenchConnection);
            command.SetaqwaCallBack(aqwaCallBack);

            return context.InvokeAsync(progressMonitor, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, Output<object> workbenchConnection, Output<object> aqwaCallBack) {
            Start command = new Start();
            command.SetworkbenchConnection(workbenchConnection);
            command.SetaqwaCallBack(aqwaCallBack);

            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;

            context.InvokeAsync(configuration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, Output<object> workbenchConnection, Output<object> aqwaCallBack) {
            Start command = new Start();
            command.SetworkbenchConnection(workbenchConnection);
            command.SetaqwaCallBack(aqwaCallBack);

            return context.InvokeAsync(invokeConfiguration, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, Output<object> workbenchConnection, Output<object> aqwaCallBack) {
            Start command = new Start();
            command.SetworkbenchConnection(workbenchConnection);
            command.SetaqwaCallBack(aqwaCallBack);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Output<object> workbenchConnection, Output<object> aqwaCallBack) {
            Start command = new Start();
            command.SetworkbenchConnection(workbenchConnection);
            command.SetaqwaCallBack(aqwaCallBack);

            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Output<object> workbenchConnection, Output<object> aqwaCallBack) {
            Start command = new Start();
            command.SetworkbenchConnection(workbenchConnection);
            command.SetaqwaCallBack(aqwaCallBack);

            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;

            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, Output<object> workbenchConnection, Output<object> aqwaCallBack) {
            Start command = new Start();
            command.SetworkbenchConnection(workbenchConnection);
            command.SetaqwaCallBack(aqwaCallBack);

            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, Output<object> workbenchConnection, Output<object> aqwaCallBack) {
            Start command = new Start();
            command.SetworkbenchConnection(workbenchConnection);
            command.SetaqwaCallBack(aqwaCallBack);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;

            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Start Create() {
            return new Start();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Start Create(Output<object> workbenchConnection, Output<object> aqwaCallBack) {
            Start command = new Start();
            command.SetworkbenchConnection(workbenchConnection);
            command.SetaqwaCallBack(aqwaCallBack);
            return command;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Start SetworkbenchConnection(Output<object> new_workbenchConnection) {
            workbenchConnection = new_workbenchConnection;
            _arguments_.Add("workbenchConnection");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Start SetaqwaCallBack(Output<object> new_aqwaCallBack) {
            aqwaCallBack = new_aqwaCallBack;
            _arguments_.Add("aqwaCallBack");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context) {
            context.InvokeAsync(this).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return context.InvokeAsync(this);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context) {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context) {
            return context.InvokeAsync(progressMonitor, this);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_ {
            get {
                return _argumentsList_;
            }
            set {
                _argumentsList_ = new List<string>(value);
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName) {
            if (paramName.Length == 0) {
                return "<summary>\r\n Start AQWA command will start AQWA editor\r\n </summary>";
            }
            if (paramName == "workbenchConnection") {
                return "";
            }
            if (paramName == "aqwaCallBack") {
                return "";
            }
            return null;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_ {
            get {
                if (_argumentsList_ == null) {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }
    }
}
