#region Using directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melviren.IPC.Remoting.Server;
using Melviren.Simulation.RemoteItf;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.UI;
using Melmedex.Utilities;
using Melmedex.Addins.Infrastructure;
using Melmedex.Core.ServiceProviders;

#endregion

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Starts the editor as a child process and connects to it over remoting. Each instance keeps
    /// the mode, licence list and read-only/hidden flags that shape the command line.
    /// </summary>
    public class SimulationProcessStarter
    {

        private readonly SimulationStartMode startMode;
        private readonly bool isHidden;
        private readonly IEnumerable<string> licenseCapabilityList;
        private readonly bool startAsReadOnly;

        private readonly MechanicalDiagnosticFilesProvider diagnosticFileProvider;
        /// <summary>
        /// Shorthand for a visible, writable editor with no model container; the diagnostics
        /// provider is still created with a null reference.
        /// </summary>
        public SimulationProcessStarter(SimulationStartMode startMode, IEnumerable<string> licenseCapabilityList) : this(startMode, licenseCapabilityList, false, false, null) { }

        public SimulationProcessStarter(SimulationStartMode startMode, IEnumerable<string> licenseCapabilityList,
            bool isHidden,
            bool startAsReadOnly,
            DataContainerReference dataContainerReference)
        {
            this.startMode = startMode;
            this.licenseCapabilityList = licenseCapabilityList;
            this.isHidden = isHidden;
            this.startAsReadOnly = startAsReadOnly;
            diagnosticFileProvider = new MechanicalDiagnosticFilesProvider(dataContainerReference);
        }

        public SimulationProcessConnection Start()
        {
            return Start(true);
        }

        public SimulationProcessConnection StartWithoutApplicationToAddinEvents()
        {
            return Start(false);
        }

        /// <summary>
        /// The launch happens inside the OnStartClient handler, so the handler must be attached
        /// before OpenClientAndConnect is called.
        /// </summary>
        private SimulationProcessConnection Start(bool connectEvents)
        {
            ServerToClientConnection addinToApplicationConnection = startMode == SimulationStartMode.NinjaMode ? new ServerToClientConnection(true) : new ServerToClientConnection();
            addinToApplicationConnection.OnStartClient += simulationConnection_OnStartClient;

            Melviren.IPC.Remoting.Common.ConnectionResult connectionResult =
                Melviren.IPC.Remoting.Common.ConnectionResult.ERROR_NOT_STARTED;
            // On Unix the connect call gets an explicit 300-second timeout; elsewhere the
            // library's own timeout applies.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                connectionResult = addinToApplicationConnection
                    .OpenClientAndConnect(TimeSpan.FromSeconds(300), true);
            }
            else
            {
                connectionResult = addinToApplicationConnection.OpenClientAndConnect(true);
            }
            // Any result other than SUCCESS publishes diagnostics first and then throws, so no
            // connection object is returned.
            if (connectionResult != Melviren.IPC.Remoting.Common.ConnectionResult.SUCCESS)
            {
                DiagnosticHelper.PublishDiagnostics(CurrentContext.AsWriteContext, diagnosticFileProvider);
                throw new AddinUserException(Message.Format("Unable to start the Mechanical editor."));
            }

            // Batch processes are not registered with the process monitor; every other mode is.
            if (startMode != SimulationStartMode.BatchMode)
            {
                Singleton<ProcessMonitor>.Instance.RegisterExternalProcess(addinToApplicationConnection.ClientProcess);
            }
            return SetupSimulationProcessConnection(addinToApplicationConnection, connectEvents);
        }

        /// <summary>
        /// The additional paths come first and the current PATH last, so they win the search. For
        /// example, ("C:\a", "C:\b") gives "C:\b;C:\a".
        /// </summary>
        private static string AssemblePath(string curPath, params string[] additionalPaths)
        {
            return string.Join(";", additionalPaths.Concat(new []{curPath}));
        }
        
        /// <summary>
        /// Fills in the ProcessStartInfo for the child editor: arguments, executable, working
        /// directory and environment. The remoting port from the event args is embedded in the
        /// arguments.
        /// </summary>
        private void simulationConnection_OnStartClient(IServerToClientConnection sender, StartClientEventArgs eventArgs)
        {
            string args = null;
            string wb1Exe = getWBExeFilePath();
            
            args = $"-DSApplet -nosplash -notabctrl -port {eventArgs.PortToConnectTo}{FeatureFlagHelper.WB1FlagsArgument}";

            // pass the call stack file path
            if (Addin.StaticHelper.MelmedexWBUCallstackFilePath != null)
            {
                args += " -callstack \"" + Addin.StaticHelper.MelmedexWBUCallstackFilePath + "\"";
            }

            // license shuffling encryption key for wb1  
            if (!ApplicationConfiguration.DefaultConfiguration.IsUnix)
            {
                CryptoHelper cryptoHelper = new CryptoHelper();
                string key = cryptoHelper.GenerateKey();
                string encryptedKey = cryptoHelper.Encrypt(key);
                args += " -wbkey " + encryptedKey;
            }

            // In read-only mode only -readonly is added, so the batch, ninja, licence and hidden
            // switches are never passed together with it.
            if (Addin.IsReadOnlyMode(startMode, startAsReadOnly, isHidden))
            {
                args += " -readonly";
            }
            else
            {
                switch (startMode)
                {
                    case SimulationStartMode.BatchMode:
                        args += " -b";
                        // A batch launch also flags the event args as a batch process, not just
                        // the command line.
                        eventArgs.BatchProcess = true;
                        break;
                    case SimulationStartMode.NinjaMode:
                        args += " -ajnin";
                        break;
                }
                // Ninja mode never receives -cap switches. A null licence list adds none, and each
                // entry adds its own "-cap" pair.
                if (startMode != SimulationStartMode.NinjaMode && licenseCapabilityList != null)
                {
                    foreach (string lic in licenseCapabilityList)
                    {
                        args += " -cap " + lic;
                    }
                }
                if (isHidden)
                {
                    args += " -h";
                }
            }

            string processFileName;
            if (ApplicationConfiguration.DefaultConfiguration.IsUnix)
            {
                // The executable path on Linux is different
                processFileName = PathHelper.InstallDirectory;
                // On Unix the executable is the ".workbench" entry under the "aisol" folder of the
                // install directory, not the quoted exe path.
                processFileName = Path.Combine(processFileName, "aisol");
                processFileName = Path.Combine(processFileName, ".workbench");
                eventArgs.ProcessStartInfo.FileName = processFileName;
                eventArgs.ProcessStartInfo.Arguments = args;
            }
            else
            {
                eventArgs.ProcessStartInfo.Arguments = args;
                // wb1Exe already carries surrounding quotes from getWBExeFilePath, so paths with
                // spaces stay whole.
                eventArgs.ProcessStartInfo.FileName = wb1Exe;   // executable path
            }
            
            
            eventArgs.ProcessStartInfo.UseShellExecute = false;

            // do not pass in the cue_global_data_dir and cfx_data_dir to adjacent process
            eventArgs.ProcessStartInfo.UseShellExecute = false;
            // These two variables are removed so the child does not inherit the parent's
            // data-directory settings.
            eventArgs.ProcessStartInfo.EnvironmentVariables.Remove("cue_global_data_dir");
            eventArgs.ProcessStartInfo.EnvironmentVariables.Remove("cfx_data_dir");

            // working dir expects the path to the folder containing the executable
            // in this case, the path to ansyswbu.exe
            eventArgs.ProcessStartInfo.WorkingDirectory = PathHelper.MelmedexWBBinDirectory;

            if (!ApplicationConfiguration.DefaultConfiguration.IsUnix)
            {
                // On non-Unix hosts, the platform-specific umpe common bin folder is placed ahead
                // of the inherited PATH.
                eventArgs.ProcessStartInfo.EnvironmentVariables["PATH"] = AssemblePath(
                    eventArgs.ProcessStartInfo.EnvironmentVariables["PATH"],
                    System.IO.Path.Combine(PathHelper.InstallDirectory, "aisol", "umpe", "common", "bin",
                        ApplicationConfiguration.DefaultConfiguration.MelmedexPlatform));
            }
            

            // output messages
            eventArgs.ProcessStartInfo.RedirectStandardOutput = true;
            // Both output streams are redirected, which only works because UseShellExecute is
            // false.
            eventArgs.ProcessStartInfo.RedirectStandardError = true;

            if (DiagnosticHelper.ShouldEnableDiagnostics())
            {
                // Add throws if a key already exists, so these trace variables must not already be
                // present in the inherited environment.
                eventArgs.ProcessStartInfo.EnvironmentVariables.Add("MELVIREN_ADDINS_TRACE_LEVEL", "verbose");
                eventArgs.ProcessStartInfo.EnvironmentVariables.Add("MELVIREN_ADDINS_TRACE_FILE", diagnosticFileProvider.GenerateUniqueTraceLogName());
                eventArgs.ProcessStartInfo.EnvironmentVariables.Add("MELVIREN_ADDINS_DUMP_FILE_OVERRIDE", diagnosticFileProvider.GenerateUniqueDumpFileName());
            }

            SetEnvironmentVariablesForFsiAddin(eventArgs);
        }

        /// <summary>
        /// Sets up the CFX environment for the alternate FSI addin. It does nothing unless the
        /// feature flag is on, and it never runs on Unix.
        /// </summary>
        private void SetEnvironmentVariablesForFsiAddin(StartClientEventArgs eventArgs)
        {
            if (!Features.Current.GetFeatureState("Mechanical.AlternateFSIAddin").IsEnabled)
            {
                return;
            }

            if (ApplicationConfiguration.DefaultConfiguration.IsUnix)
            {
                return;
            }

            string cfx5Root = Path.Combine(PathHelper.InstallDirectory, "CFX");
            eventArgs.ProcessStartInfo.EnvironmentVariables["CFX5ROOT"] = cfx5Root;
            string cfx5LibDir = Path.Combine(cfx5Root, "lib");
            eventArgs.ProcessStartInfo.EnvironmentVariables["CFX5LIBDIR"] = cfx5LibDir;
            eventArgs.ProcessStartInfo.EnvironmentVariables["CFX5BINDIR"] = Path.Combine(cfx5Root, "bin");
            string cfx5ExecDir = Path.Combine(cfx5Root, "bin", "winnt-amd64");
            eventArgs.ProcessStartInfo.EnvironmentVariables["CFX5EXECDIR"] = cfx5ExecDir;
            eventArgs.ProcessStartInfo.EnvironmentVariables["CFX_TOOLS_ROOT"] = Path.Combine(cfx5Root, "tools");
            string cfxPerlDir = Path.Combine(cfx5Root, "tools", "perl-5.24.1", "bin", "MSWin32-x64-perlio");
            eventArgs.ProcessStartInfo.EnvironmentVariables["CFX5PERLDIR"] = cfxPerlDir;
            eventArgs.ProcessStartInfo.EnvironmentVariables["CFX5PERL"] = Path.Combine(cfxPerlDir, "perl.exe");
            eventArgs.ProcessStartInfo.EnvironmentVariables["CFX_LANGUAGE"] = "en_US";
            eventArgs.ProcessStartInfo.EnvironmentVariables["CFX_DATA_DIR"] = Path.Combine(cfx5Root, "etc");
            eventArgs.ProcessStartInfo.EnvironmentVariables["CFX5_CCL_LIBS"] = "CFXPostRules.ccl;RULES;VARIABLES;MATERIAL;REACTIONS";
            eventArgs.ProcessStartInfo.EnvironmentVariables["CFX5_CCL_LIBSDIR"] = Path.Combine(cfx5Root, "etc");
            eventArgs.ProcessStartInfo.EnvironmentVariables["CFX5_CCL_RULESDIR"] = Path.Combine(cfx5Root, "etc");
            eventArgs.ProcessStartInfo.EnvironmentVariables["CFX5_CCL_RULES"] = Path.Combine(cfx5Root, "etc", "RULES");
            eventArgs.ProcessStartInfo.EnvironmentVariables["CFX5_CCL_PARSER"] = Path.Combine(cfx5Root, "lib", "ccl");
            eventArgs.ProcessStartInfo.EnvironmentVariables["CUE_LOCAL_DATA_DIR"] = Path.Combine(cfx5Root, "etc");
            eventArgs.ProcessStartInfo.EnvironmentVariables["CUE_NO_DEBUG_OUT"] = "1";
            eventArgs.ProcessStartInfo.EnvironmentVariables["CFX5_CCL_PARSER_PACKAGE"] = "CUEPost";
            // The CFX exec, lib, fluentio and perl directories are placed ahead of the existing
            // PATH, which includes the entry added earlier in the handler.
            eventArgs.ProcessStartInfo.EnvironmentVariables["PATH"] = AssemblePath(eventArgs.ProcessStartInfo.EnvironmentVariables["PATH"],
                cfx5ExecDir,
                Path.Combine(cfx5LibDir, "winnt-amd64"),
                Path.Combine(cfx5Root, "support", "fluentio", "lib", "winnt-amd64"),
                cfxPerlDir);
        }

        private string getWBExeFilePath()
        {
            string wb1 = PathHelper.MelmedexWBBinDirectory;
            wb1 = Path.Combine(wb1, "MelmedexWBU.exe");
            // The path is wrapped in double quotes for use as the process file name on non-Unix
            // hosts.
            wb1 = '"' + wb1 + '"';
            return wb1;
        }

        private SimulationProcessConnection SetupSimulationProcessConnection(ServerToClientConnection addinToApplicationConnection, bool connectEvents)
        {
            // Connects to the helper's remote ISimulationHelper interface. The "as" cast yields
            // null if the remote object has a different type.
            ISimulationHelperWrapper simulationHelperWrapper = new ISimulationHelperWrapper(addinToApplicationConnection.Connect(typeof(ISimulationHelper)) as ISimulationHelper, diagnosticFileProvider);

            SimulationProcessConnection simulationProcessConnection = null;
            if (connectEvents)
            {
                simulationProcessConnection = new SimulationProcessConnection(addinToApplicationConnection, simulationHelperWrapper, new SimulationEventHandlers(), startMode, startAsReadOnly, isHidden);
            }
            else
            {
                simulationProcessConnection = new SimulationProcessConnection(addinToApplicationConnection, simulationHelperWrapper, null, startMode, startAsReadOnly, isHidden);
            }

            // Waits for remoting to finish initializing before the event handlers are marshalled,
            // so the editor is ready when they are exposed.
            simulationProcessConnection.MechanicalApplicationApi.WaitForRemotingInitialization();
            if (connectEvents)
            {
                // Event handlers are marshalled only when they were created;
                // StartWithoutApplicationToAddinEvents passes null and skips this step.
                simulationProcessConnection.AddinToApplicationConnection.MarshalObject(simulationProcessConnection.ApplicationToAddinEventHandlers, typeof(ISimulationEventHandlers));
            }

            return simulationProcessConnection;
        }

    }
}
