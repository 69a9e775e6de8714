using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using Melmedex.Core.Locale;
using Melmedex.Utilities.Process;

namespace Melmedex.CFX.Foundation.Utils
{
    /// <summary>
    /// Reusable class to start an External CUE application such as cmd, cfx_result, cfx_build, CEI, CEFLOW.
    /// </summary>
    public class CUEAppRunner
    {
        /// <summary>
        /// Applied on top of the inherited environment when the process starts; a duplicate name
        /// makes AddEnvironmentVariable throw.
        /// </summary>
        Dictionary<string, string> _envVars = new Dictionary<string, string>();
        bool _running = false;
        Process _process;
        bool _redirectSTDIN = false;
        bool _redirectSTDOUT = false;
        bool _redirectSTDERR = false;
        public event ProcessUtilities.Notification ProcessExited;

        public Process Process
        {
            get { return this._process; }
        }

        public int ProcessID
        {
            // Throws NullReferenceException if called before Start.
            get { return _process.Id; }
        }

        public bool RedirectSTDIN
        {
            get { return _redirectSTDIN; }
            set
            {
                // Redirection is read only when the start info is built, so a change after start
                // would have no effect.
                if (_process != null)
                    throw new Exception("Must request redirection before process start.");
                _redirectSTDIN = value;
            }
        }

        public bool RedirectSTDOUT
        {
            get { return _redirectSTDOUT; }
            set
            {
                if (_process != null)
                    throw new Exception("Must request redirection before process start.");
                _redirectSTDOUT = value;
            }
        }

        public bool RedirectSTDERR
        {
            get { return _redirectSTDERR; }
            set
            {
                if (_process != null)
                    throw new Exception("Must request redirection before process start.");
                _redirectSTDERR = value;
            }
        }

        /// <summary>
        /// Get stream writer for application's standard input; if redirection has not been requested or
        /// a process is not yet created, an exception will be thrown.
        /// </summary>
        public StreamWriter GetSTDIN()
        {
            if (_process == null)
                throw new Exception("Cannot access stream: No current process");
            else if (!_redirectSTDIN)
                throw new Exception("Cannot access stream: You must request STDIN redirection before start.");
            return _process.StandardInput;
        }

        /// <summary>
        /// Get stream reader for application's standard output; if redirection has not been requested or
        /// a process is not yet created, an exception will be thrown.
        /// </summary>
        public StreamReader GetSTDOUT()
        {
            if (_process == null)
                throw new Exception("Cannot access stream: No current process");
            else if (!_redirectSTDOUT)
                throw new Exception("Cannot access stream: You must request STDOUT redirection before start.");
            return _process.StandardOutput;
        }

        /// <summary>
        /// Get stream reader for application's standard error; if redirection has not been requested or
        /// a process is not yet created, an exception will be thrown.
        /// </summary>
        public StreamReader GetSTDERR()
        {
            if (_process == null)
                throw new Exception("Cannot access stream: No current process");
            else if (!_redirectSTDERR)
                throw new Exception("Cannot access stream: You must request STDERR redirection before start.");
            return _process.StandardError;
        }

        /// <summary>
        /// Add an environment variable which will be set for the child process only.
        /// </summary>
        /// <param name="variableName">Name of the environment variable</param>
        /// <param name="variableValue">Value to assign to the variable</param>
        public void AddEnvironmentVariable(string variableName, string variableValue)
        {
            // Dictionary.Add throws if the same name is added twice.
            _envVars.Add(variableName, variableValue);
        }

        /// <summary>
        /// Failure to launch (Win32Exception) is wrapped with the file name and arguments. Exit is
        /// tracked through both the Exited event and the NotifyOnExit callback.
        /// </summary>
        public void Start(CUEAppArgList appArgs, ICUEAppRunInfo appInfo)
        {
            ProcessStartInfo psi = CreateProcessStartInfo(appArgs, appInfo);

            try
            {
                _process = Process.Start(psi);
            }
            catch(Win32Exception e)
            {
                throw new CUEAppRunFailedException(
                    Message.Format("Error running {0} {1}: {2}", psi.FileName, psi.Arguments, e.Message), e);

            }
            _running = true;
            _process.EnableRaisingEvents = true;
            ProcessUtilities.NotifyOnExit(_process.Id, new ProcessUtilities.Notification(process_Exited));
        }

        public ProcessStartInfo CreateProcessStartInfo(CUEAppArgList appArgs, ICUEAppRunInfo appInfo)
        {
            CUEAppArgList at = new CUEAppArgList();
            at.addArg(appArgs);
            // Caller arguments come first and the run-mode arguments follow them.
            at.addArg(appInfo.GetRunModeArgs());

            ProcessStartInfo psi = new ProcessStartInfo();

            string exeLocation = appInfo.GetExecutablePath(System.Environment.OSVersion.Platform);
            // Expands %VAR% tokens such as the versioned root in BGAppInfo.
            psi.FileName = System.Environment.ExpandEnvironmentVariables(exeLocation);
            psi.Arguments = at.ToString();
            psi.ErrorDialog = false;
            psi.WindowStyle = ProcessWindowStyle.Minimized;
            if (appInfo.WorkDirectory.Length > 0)
            {
                psi.WorkingDirectory = appInfo.WorkDirectory;
            }
            // Must be false for redirection and for EnvironmentVariables to take effect.
            psi.UseShellExecute = false;

            // For debugging: CUE <-> Runtime communication
            if (System.Environment.GetEnvironmentVariable("WB_CFX_SPAWN_CONSOLE") == null)
                psi.CreateNoWindow = true;

            System.Collections.Specialized.StringDictionary envVars = psi.EnvironmentVariables;
            // These are removed from the inherited environment so the child does not get the
            // parent's data directories. They can still be set again through _envVars.
            envVars.Remove("CUE_GLOBAL_DATA_DIR");
            envVars.Remove("CFX_DATA_DIR");

            // Add redirection specifications
            CheckRedirection(psi);

            // Set any environment variables for the duration of the process
            foreach (KeyValuePair<string, string> pair in _envVars)
            {
                // Variables added by the caller replace inherited ones of the same name.
                if (envVars.ContainsKey(pair.Key))
                    envVars.Remove(pair.Key);
                envVars.Add(pair.Key, pair.Value);
            }
            // Runs last, so the app info can adjust PATH after all other changes.
            appInfo.SetEnvironmentVariables(envVars);

            return psi;
        }

        private void CheckRedirection(ProcessStartInfo si)
        {
            if (_redirectSTDIN) si.RedirectStandardInput = true;
            if (_redirectSTDOUT) si.RedirectStandardOutput = true;
            if (_redirectSTDERR) si.RedirectStandardError = true;
        }

        public void StartNoGui(CUEAppArgList args, ICUEAppRunInfo appInfo)
        {
            // Changes the caller's list as well.
            args.addArg("-nogui");
            Start(args, appInfo);
        }

        void process_Exited(int processId)
        {
            // Ignores notifications for other processes. _process must already be set when this
            // runs.
            if (processId == _process.Id)
            {
                Console.WriteLine("Runner - Process Exited: " + _process.Id);
                Trace.Assert(_running);
                if (ProcessExited != null)
                {
                    ProcessExited(processId);
                }
                _running = false;
            }
        }


        /// <summary>
        /// Wait for launched process to exit.  Note that this is blocking!
        /// </summary>
        public int Join()
        {
            // Waits if any exit signal is still missing; ExitCode is valid only after the process
            // has exited.
            if (_running || !_process.HasExited || !ProcessUtilities.HasExited(_process.Id))
            {
                _process.WaitForExit();
            }
            return _process.ExitCode;
        }
    }
}
