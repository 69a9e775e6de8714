/*
 * Describes how to locate and launch BladeGen for CUEAppRunner. The constructor resolves a Windows
 * root and a Unix root once. GetRoot picks one by platform, and GetExecutablePath appends the
 * executable name, with .exe on non-Unix platforms. SetEnvironmentVariables puts the same root at
 * the front of the child's PATH. RunApp ties these together: it starts a runner with this object
 * as the launch description and turns a nonzero exit code into a user-readable failure.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using Melmedex.Utilities;

namespace Melmedex.CFX.Foundation.Utils
{
    /// <summary>
    /// Describes the BladeGen application on the current system.
    /// </summary>
    public class BGAppInfo : ICUEAppRunInfo
    {
        private readonly string _rootPathWindows = null;
        private readonly string _rootPathUnix = null;
        private readonly string _exec = null;
        private string _workDirectory = null;

        public BGAppInfo(string workDirectory, string exec)
        {
            // Both roots are resolved here, so a BGROOT value set after construction is not picked
            // up. The AWP_ROOT fallback stays an unexpanded %...% token until the path is expanded
            // at launch.
            _rootPathWindows = FindWindowsRoot();
            _rootPathUnix = FindUnixRoot();
            _exec = exec;
            _workDirectory = workDirectory;
        }

        public void RunApp(CUEAppArgList args, string errorMsg, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference cont)
        {
            CUEAppRunner runner = new CUEAppRunner();
            // Redirection has to be requested before Start, because the runner's setter throws
            // once a process exists.
            runner.RedirectSTDOUT = true;
            runner.Start(args, this);
            // Join blocks until the child exits. Any nonzero exit code raises the failure, tagged
            // with the given container.
            if (runner.Join() != 0)
            {
                Melmedex.Core.Commands.UserReadableFailureException ex = new Melmedex.Core.Commands.UserReadableFailureException(Melmedex.Core.Locale.Message.Format(errorMsg));
                ex.SetDataContainerReference(cont);
                throw ex;
            }
        }



        /// <summary>
        /// Finds the root of BladeGen (BGROOT) on Windows. Uses the environment variable first,
        /// then a path derived from the versioned AWP_ROOT variable.
        /// </summary>
        private static string FindWindowsRoot()
        {

            string bgRoot = System.Environment.GetEnvironmentVariable("BGROOT");
            if (bgRoot != null)
            {
                return bgRoot;
            }

            // Builds a literal token of the form %AWP_ROOT<version>% rather than reading the
            // variable. ExpandEnvironmentVariables in BGApp.Installed and CUEAppRunner resolves it
            // later.
            string awpRoot = "%AWP_ROOT" + ApplicationConfiguration.DefaultConfiguration.VersionInfo.VersionString + "%";

            if (awpRoot != null)
            {
                String result = awpRoot + @"\AISOL\BladeModeler\BladeGen";
                return result;
            }

            return "";
        }


        /// <summary>
        /// Finds the root of BladeGen (BGROOT) on Unix. Uses the environment variable first,
        /// then a path derived from the versioned AWP_ROOT variable.
        /// </summary>
        private static string FindUnixRoot()
        {

            string bgRoot = System.Environment.GetEnvironmentVariable("BGROOT");
            if (bgRoot != null)
            {
                return bgRoot;
            }

            string awpRoot = "%AWP_ROOT" + ApplicationConfiguration.DefaultConfiguration.VersionInfo.VersionString + "%";

            if (awpRoot != null)
            {
                String result = awpRoot + @"/AISOL/BladeModeler/BladeGen";
                return result;
            }

            return "";
        }



        #region ICUEAppRunInfo Members

        public string GetRoot(PlatformID platform)
        {
            if (platform == PlatformID.Unix)
            {
                return _rootPathUnix;
            }
            else
            {
                return _rootPathWindows;
            }
        }

        public CUEAppArgList GetRunModeArgs()
        {

            CUEAppArgList appArgs = new CUEAppArgList();
            return appArgs;
        }

        public string WorkDirectory
        {
            get { return _workDirectory; }
        }

        public string Executable
        {
            get { return _exec; }
        }

        public string GetExecutablePath(PlatformID platform)
        {
            // For example, root R and executable BladeGen give R/BladeGen on Unix and
            // R\BladeGen.exe elsewhere. Every non-Unix PlatformID takes the Windows branch.
            StringBuilder sb = new StringBuilder(GetRoot(platform));
            if (platform == PlatformID.Unix)
            {
                sb.Append(@"/");
                sb.Append(Executable);
            }
            else
            {
                sb.Append(@"\");
                sb.Append(Executable);
                sb.Append(".exe");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Prepends the tool root to PATH, for example "R" plus an existing "X" gives "R;X" on
        /// Windows. The platform's path separator is used.
        /// </summary>
        public virtual void SetEnvironmentVariables(StringDictionary envVars)
        {
            string path = "";
            if (envVars.ContainsKey("PATH"))
            {
                path = envVars["PATH"];
                // The entry is removed before it is re-added, because StringDictionary.Add throws
                // on an existing key.
                envVars.Remove("PATH");
            }
            string value = null;
            if (String.IsNullOrEmpty(path))
            {
                // An absent or empty PATH yields just the root, with no trailing separator.
                value = GetRoot(System.Environment.OSVersion.Platform);
            }
            else
            {
                value = GetRoot(System.Environment.OSVersion.Platform) + System.IO.Path.PathSeparator + path;
            }

            envVars.Add("PATH", value);
        }

        #endregion

    }
}
