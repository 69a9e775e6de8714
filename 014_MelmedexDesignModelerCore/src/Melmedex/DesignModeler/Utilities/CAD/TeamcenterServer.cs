using System;
using System.Linq;
using System.Diagnostics;
using System.IO; //path
using System.Threading; //thread sleep

namespace Melmedex.DesignModeler.Utilities.CAD
{
    public class TeamcenterServer
    {
        private String _ServerName;
        private String _ServerPath;
        private String _ServerIIOPURL;
        private String _ServerIIOPCommandWorkingDir;
        private TeamcenterServerType _ServerType;
        /// <summary>
        /// Validity cache: -1 means not yet checked, 0 invalid and 1 valid. IsValid runs
        /// CheckValidity only while the value is -1.
        /// </summary>
        internal int IsValidServerInternal = -1; //undetermined
        public enum TeamcenterServerType { IIOP, HTTP, HTTPS, TCTP, LOCAL, ADVANCED, NoRAC, EAI, INVALID };

        public TeamcenterServer()
        {
            IsValidServerInternal = -1;
        }

        //CommaSeparatedValues format:
        //  INAME,IPATH
        public TeamcenterServer(String CommaSeparatedValues)
            : this(CommaSeparatedValues, false)
        { }

        //CommaSeparatedValues format:
        //  IPATH,INAME
        //  for example in combined 2-Tier / 4-Tier format,
        //  //PLM01/plm01/tc/soa/webtier/soa_server/web/conf/httpd.conf,Head Office
        //  Some cases of Plant servers which are in LAN use this format too.
        //  For example: for four tier combined two tier <two-tier>,<four-tier-httpd-conf-path>,<name>,<four-tier-secure-httpd-conf-path>
        //               //PLM01/plm01/tc/soa/webtier/soa_server/web/conf/httpd.conf,Head Office
        public TeamcenterServer(String CommaSeparatedValues, Boolean Combined2T4TFormat)
        {
            //This trims the last comma from parts - so we can create Teamcenter server with any missing argument
            String trimmedCommaSeparatedValues = CommaSeparatedValues.TrimEnd(new char[]{','});
            String[] parts = trimmedCommaSeparatedValues.Split(',');

            // Fewer than two fields throws. Fields after the second are ignored.
            if (parts.Length < 2)
            {
                throw new Exception(Melmedex.Core.Locale.Message.Format("Incorrect Teamcenter server (IIOPServers) definition: {0}.", CommaSeparatedValues));
            }

            if (Combined2T4TFormat)
            {
                // With the combined flag the first field is the name and the second the path.
                // Without it the order is reversed. Each doubled backslash becomes one, so a\\b
                // becomes a\b.
                _ServerPath = parts[1].Replace(@"\\", "\\");
                _ServerName = parts[0];
            }
            else
            {
                _ServerPath = parts[0].Replace(@"\\", "\\");
                _ServerName = parts[1];
            }

            // Only the path is trimmed, before classification. The name keeps any spaces around
            // the comma.
            _ServerPath = _ServerPath.Trim();

            IsValidServerInternal = -1; //undetermined

            this.ResetServerType(Combined2T4TFormat);
        }

        public TeamcenterServer(String ServerName, String ServerPath)
        {
            _ServerName = ServerName;
            _ServerPath = ServerPath;

            // A null path is kept as null, and DetermineServerType then returns INVALID.
            if (_ServerPath != null)
            {
                _ServerPath = _ServerPath.Trim();
            }

            IsValidServerInternal = -1; //undetermined

            this.ResetServerType(false);
        }

        private void ResetServerType(Boolean Combined2T4TFormat)
        {
            _ServerType = TeamcenterServer.DetermineServerType(_ServerPath, Combined2T4TFormat);

            if (_ServerType == TeamcenterServerType.INVALID)
            {
                // An INVALID type fixes validity at 0 here, so IsValid never calls CheckValidity
                // for it.
                IsValidServerInternal = 0;
            }
            else if (_ServerType == TeamcenterServerType.HTTP)
            {
                // make sure it is prefixed with http://
                if (!_ServerPath.StartsWith(@"http://"))
                {
                    // HTTP paths always carry their scheme after this, so Path and the
                    // absolute-URI test in CheckValidity see a full URI. HTTPS and IIOP are
                    // classified only when their prefix is already present.
                    _ServerPath = @"http://" + _ServerPath;
                }
            }
        }

        //
        // This method does not determine whether the server path is valid
        // HTTP        
        // HTTPS
        // IIOP        
        // TcTp               
        //
        // It might return LOCAL for invalid Uri
        //If ServerPath is Null or empty, it returns TeamcenterServerType.INVALID
        public static TeamcenterServerType DetermineServerType(String DetServerPath, Boolean Combined2T4TFormat)
        {
            TeamcenterServerType ServerType = TeamcenterServerType.INVALID;

            if (TeamcenterUtilities.IsNullEmptyOrSpaces(DetServerPath))
            {
                return ServerType;
            }

            if (DetServerPath.StartsWith("http://"))
            {
                ServerType = TeamcenterServerType.HTTP;
            }
            else if (DetServerPath.StartsWith("https://"))
            {
                ServerType = TeamcenterServerType.HTTPS;
            }
            else if (DetServerPath.StartsWith(@"iiop:"))
            {
                ServerType = TeamcenterServerType.IIOP;
            }
            else
            {
                Boolean ValidPath = true;

                //IsWellFormedUriString might return true for invalid uri e.g. "c:" - GetFullPath for this path would throw an exception
                // ... in the previous step we are checking for HTTP server       
                try
                {
                    // The result is discarded. The call only tests whether the text is accepted as
                    // a file system path, and an exception sends it to the HTTP test below.
                    System.IO.Path.GetFullPath(DetServerPath);
                }
                catch (Exception)
                {
                    ValidPath = false;
                }

                //combined format only together with system.io.path check
                if (ValidPath && Combined2T4TFormat != false)
                {
                    ServerType = TeamcenterServerType.TCTP;
                }
                //http in combined format (lan, plant hsm, app proxy) 
                else if (ValidPath && Combined2T4TFormat == false)
                {
                    ServerType = TeamcenterServerType.LOCAL;
                }
                //if not Valid, it still has to be http (http without http:// - lan,plant hsm)
                else
                {
                    if (System.Uri.IsWellFormedUriString(@"http://" + DetServerPath, UriKind.Absolute))
                    {
                        ServerType = TeamcenterServerType.HTTP;
                    }
                    else
                    {
                        ServerType = TeamcenterServerType.INVALID;
                    }
                }
            }

            return ServerType;
        }

        // Name
        public String Name
        {
            get
            {
                return _ServerName;
            }
        }

        // Path
        public String Path
        {
            get
            {
                return _ServerPath;
            }
        }


        // Iiop URL - for local server
        public String IIOPURL
        {
            get
            {
                return _ServerIIOPURL;
            }
            set
            {
                _ServerIIOPURL = value;
            }
        }

        public String IIOPCommandWorkingDir
        {
            get
            {
                return _ServerIIOPCommandWorkingDir;
            }
            set
            {
                _ServerIIOPCommandWorkingDir = value;
            }
        }

        // Return the server type
        public TeamcenterServerType Type
        {
            get
            {
                return _ServerType;
            }
        }

        public static String DataRootName(Version TeamcenterVersion)
        {
            if (TeamcenterInstallationInformation.IsTeamcenterUnified(TeamcenterVersion))
            {
                return @"TC_DATA";
            }
            else
            {
                return @"IMAN_DATA";
            }
        }

        public static String DataRoot(Version TeamcenterVersion)
        {
            if (TeamcenterInstallationInformation.IsTeamcenterUnified(TeamcenterVersion))
            {
                return TC_DATA;
            }
            else
            {
                return IMAN_DATA;
            }
        }

        public static String DATA_ROOT
        {
            get
            {
                // TC_DATA wins unless it is unset or empty. The result is null when neither
                // variable is set.
                String val = TC_DATA;
                if (String.IsNullOrEmpty(val))
                {
                    val = IMAN_DATA;
                }
                return val;
            }
        }

        public static String IMAN_DATA
        {
            get
            {
                return System.Environment.GetEnvironmentVariable(@"IMAN_DATA");
            }
        }

        public static String TC_DATA
        {
            get
            {
                return System.Environment.GetEnvironmentVariable(@"TC_DATA");
            }
        }

        // PROFILEVARS Environment Path ( Based on the server type )
        //
        // This property does not work for TCTEAMCENTER and HTTP Server types

        public String ProfileVarsPath
        {
            get
            {
                // Non-LOCAL servers get an empty string, so File.Exists on it in CheckValidity is
                // false.
                if (_ServerType != TeamcenterServerType.LOCAL)
                {
                    return String.Empty;
                }

                String profileVarsFilePath = TeamcenterUtilities.GetFromRegistry("ProfileVarsPath");
                bool validRegistryPath = false;
                if (!TeamcenterUtilities.IsNullEmptyOrSpaces(profileVarsFilePath))
                {
                    // Path.Combine returns the registry value unchanged when that value is already
                    // rooted.
                    profileVarsFilePath = System.IO.Path.Combine(_ServerPath, profileVarsFilePath);
                    validRegistryPath = System.IO.File.Exists(profileVarsFilePath);
                }

                // The search order is the registry name, then iman_profilevars.bat, then
                // tc_profilevars.bat.
                if (!validRegistryPath)
                {
                    profileVarsFilePath = System.IO.Path.Combine(_ServerPath, "iman_profilevars.bat");
                    validRegistryPath = System.IO.File.Exists(profileVarsFilePath);
                }

                if (!validRegistryPath)
                {
                    profileVarsFilePath = System.IO.Path.Combine(_ServerPath, "tc_profilevars.bat");
                    validRegistryPath = System.IO.File.Exists(profileVarsFilePath);
                }

                // When no candidate exists, the tc_profilevars.bat path is still returned, so
                // callers must check that the file exists.
                return profileVarsFilePath;
            }
        }

        /// <summary>
        /// Check if the Teamcenter server is valid.
        /// </summary>
        /// <param name="ErrorHandler">IO error handler</param>
        /// <returns></returns>
        public Boolean IsValid(System.IO.ErrorEventHandler ErrorHandler)
        {
            // The result is computed once and reused. Calling CheckValidity directly re-evaluates
            // it.
            if (IsValidServerInternal < 0)
            {
                this.CheckValidity(ErrorHandler);
            }

            if (IsValidServerInternal != 1)
            {
                return false;
            }

            return true;
        }

        // Checks whether the server path is valid. If the server is not available or this is not a Teamcenter server
        // this will return false.
        public void CheckValidity(System.IO.ErrorEventHandler ErrorHandler)
        {
            if (TeamcenterUtilities.IsNullEmptyOrSpaces(_ServerPath))
            {
                IsValidServerInternal = 0;
                return;
            }

            // Starting at 0 means any case not matched below stays invalid.
            IsValidServerInternal = 0; // not valid

            if (_ServerType == TeamcenterServerType.LOCAL && File.Exists(ProfileVarsPath))
            {
                IsValidServerInternal = 1;
                return;
            }

            // Substring(5) drops the five-character "iiop:" prefix and tests the remainder as an
            // absolute URI.
            if (_ServerType == TeamcenterServerType.IIOP && System.Uri.IsWellFormedUriString(_ServerPath.Substring(5), UriKind.Absolute))
            {
                IsValidServerInternal = 1;
                return;
            }

            // Any other type, including IIOP that failed the test above, is valid when the whole
            // path is an absolute URI.
            if (System.Uri.IsWellFormedUriString(_ServerPath, UriKind.Absolute))
            {
                IsValidServerInternal = 1;
                return;
            }
        }

        /// <summary>
        /// Compare the current server path to a TcTp server path.  
        /// </summary>
        public int CompareServerPath(String secondPath)
        {
            int result;
            // LOCAL servers are compared by their IIOP URL first. The comparison falls back to
            // file system paths only if the URI comparison throws.
            if (_ServerType == TeamcenterServerType.LOCAL)
            {
                try
                {
                    result = TeamcenterUtilities.CompareUris(_ServerIIOPURL, secondPath);
                }
                catch (Exception)
                {
                    result = TeamcenterUtilities.ComparePaths(_ServerPath, secondPath);
                }
            }
            else
            {
                result = TeamcenterUtilities.CompareUris(_ServerPath, secondPath);
            }
            return result;
        }

        // Start server if it is IIOP local server
        public void StartIIOPServer()
        {
            if (_ServerType != TeamcenterServerType.LOCAL && _ServerType != TeamcenterServerType.ADVANCED)
                return;

            // Nothing is launched without a working directory to find start_imr.bat.
            if (string.IsNullOrEmpty(IIOPCommandWorkingDir))
                return;

            Process process = new Process();
            process.StartInfo.FileName = System.IO.Path.Combine(IIOPCommandWorkingDir, @"start_imr.bat");
            process.StartInfo.Arguments = "";
            process.StartInfo.WorkingDirectory = IIOPCommandWorkingDir;
            process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
            process.StartInfo.CreateNoWindow = false;
            // Shell execution is what lets a .bat file be started directly, with a visible window.
            process.StartInfo.UseShellExecute = true;
            process.Start();

            //the below is needed just for TC server relaunch and check validity on TC start page 
            Thread.Sleep(2000);

            // The total wait is 17 seconds if the script is still running after 2 seconds, and 5
            // seconds if it has already exited.
            if (!process.HasExited)
            {
                // Wait for start_imr.exe to call start.bat
                Thread.Sleep(15000);
            }
            else
            {
                // Wait for start.bat to launch iona
                Thread.Sleep(3000);
            }

            process.Dispose();
        }
    }

}
