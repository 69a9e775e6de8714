using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Melmedex.Core.Locale;
using Melmedex.Utilities;

namespace Melmedex.DesignModeler.Utilities.CAD
{
    /// <summary>
    /// Class to read in and manange TeamcenterConfiguration information
    /// </summary>
    public class TeamcenterConfigurationCollection
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public TeamcenterConfigurationCollection()
        {
            _TeamcenterConfigurationsDefinitions = new System.Collections.Generic.List<TeamcenterConfiguration>();
            // Three-state cache: -1 means not checked, 0 invalid, 1 valid. AddConfiguration
            // resets it, so the next IsValid checks again.
            IsValidConfigurationCollectionInternal = -1;
        }

        /// <summary>
        /// This is the preferred construction method.
        /// Constructor with a list of Teamcenter configurations.
        /// </summary>
        /// <param name="TeamcenterConfigurationsDefinitions"></param>
        public TeamcenterConfigurationCollection(System.Collections.Generic.List<TeamcenterConfiguration> TeamcenterConfigurationsDefinitions)
        {
            // Keeps the caller's list itself, not a copy. A null list makes ConfigCount -1, and
            // AddConfiguration would throw.
            _TeamcenterConfigurationsDefinitions = TeamcenterConfigurationsDefinitions;
            IsValidConfigurationCollectionInternal = -1;
        }

        /// <summary>
        /// Add an individual Teamcenter configuration.
        /// </summary>
        /// <param name="TeamcenterConfig"></param>
        public void AddConfiguration(TeamcenterConfiguration TeamcenterConfig)
        {
            _TeamcenterConfigurationsDefinitions.Add(TeamcenterConfig);
            IsValidConfigurationCollectionInternal = -1;
        }

        /// <summary>
        /// Number of Teamcenter definitions in the collection.
        /// </summary>
        public Int32 ConfigCount
        {
            get
            {
                if (_TeamcenterConfigurationsDefinitions == null)
                    return -1;
                return _TeamcenterConfigurationsDefinitions.Count;
            }
        }

        /// <summary>
        /// Get a configuration definition at an index.
        /// </summary>
        /// <param name="index">An integer that indicates the 0-based index of the Teamcenter configuration definition.</param>
        /// <returns>An instance of the teamcenter configuration object.</returns>
        public TeamcenterConfiguration GetConfigurationDefinition(Int32 index)
        {
            // No bounds check. An out-of-range index throws ArgumentOutOfRangeException.
            return _TeamcenterConfigurationsDefinitions[index];
        }

        /// <summary>
        /// Remove the configuration definition at the index.
        /// </summary>
        /// <param name="index">An index indication the 0-based index of the Configuration Definition to be removed--if it exists.</param>
        public void RemoveConfigurationDefinition(Int32 index)
        {
            if (index < 0 || index >= _TeamcenterConfigurationsDefinitions.Count)
                return;
            // Removing an item does not move the selection, so SelectedIndex may then point at a
            // different item or past the end.
            _TeamcenterConfigurationsDefinitions.RemoveAt(index);
        }

        /// <summary>
        /// Returns the currently selected Teamcenter configuration definition.
        /// </summary>
        public TeamcenterConfiguration SelectedConfigurationDefinition
        {
            get
            {
                if (_TeamcenterConfigurationsDefinitions == null || _TeamcenterConfigurationsDefinitions.Count==0)
                    return null;
                // An index that is out of range gives null rather than an exception. SelectedIndex
                // is never clamped when it is set or after removal.
                if (_SelectedConfigurationDefinition < 0 ||
                        _SelectedConfigurationDefinition >= _TeamcenterConfigurationsDefinitions.Count)
                    return null;
                return _TeamcenterConfigurationsDefinitions[_SelectedConfigurationDefinition];
            }
        }

        /// <summary>
        /// Selects the current configuration to use
        /// </summary>
        public Int32 SelectedIndex
        {
            get { return _SelectedConfigurationDefinition; }
            // Any value is accepted. It is only checked when SelectedConfigurationDefinition is
            // read.
            set { _SelectedConfigurationDefinition = value; }
        }

        /// <summary>
        /// Returns if the configuration is valid.
        /// </summary>
        /// <param name="ErrorHandler">An event handler for problems with I/O.</param>
        /// <returns>True if valid, else false.</returns>
        public bool IsValid(System.IO.ErrorEventHandler ErrorHandler)
        {
            if (IsValidConfigurationCollectionInternal < 0)
            {
                CheckValidity(ErrorHandler);
            }
            if (IsValidConfigurationCollectionInternal != 1)
                return false;
            return true;
        }

        /// <summary>
        /// Determines if the configuration is valid.
        /// </summary>
        /// <param name="ErrorHandler">An event handler called on an error.</param>
        private void CheckValidity(System.IO.ErrorEventHandler ErrorHandler)
        {
            if (_TeamcenterConfigurationsDefinitions == null || _TeamcenterConfigurationsDefinitions.Count <= 0)
            {
                IsValidConfigurationCollectionInternal = 0;
                return;
            }
            // The result is pessimistic: exceptions from one configuration are swallowed and
            // treated as invalid, and the first valid one settles the answer.
            IsValidConfigurationCollectionInternal = 0;
            foreach (TeamcenterConfiguration teamcenterConfigurationDefinition in _TeamcenterConfigurationsDefinitions)
            {
                bool isValid = false;
                try
                {
                    isValid = teamcenterConfigurationDefinition.IsValid(ErrorHandler);
                }
                catch { }
                if (isValid)
                {
                    IsValidConfigurationCollectionInternal = 1; // only need to find one valid instance to return true
                    break;
                }
            }
        }

        /// <summary>
        /// Selects the named configuration.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool SelectConfiguration(string name)
        {
            if (_TeamcenterConfigurationsDefinitions == null || _TeamcenterConfigurationsDefinitions.Count == 0)
                return false;
            for (Int32 index = 0; index < _TeamcenterConfigurationsDefinitions.Count; index++)
            {
                // An ordinal, case-sensitive name match. The first match wins when names repeat.
                if (String.Compare(_TeamcenterConfigurationsDefinitions[index].Name, name) == 0)
                {
                    this.SelectedIndex = index;
                    return true;
                }
            }
            return false;
        }

        // Object members

        /// <summary>
        /// List of available configuration definitions.
        /// Usually, there will be one choice for one Teamcenter version and platform.
        /// </summary>
        private System.Collections.Generic.List<TeamcenterConfiguration> _TeamcenterConfigurationsDefinitions;
        /// <summary>
        /// Teamcenter configuration definition
        /// To follow the IPSD model, this should refer to a "registered" 
        /// configuration.  (name, id).
        /// For now, however, we will use an index.
        /// </summary>
        private Int32 _SelectedConfigurationDefinition;
        // Object state
        internal Int32 IsValidConfigurationCollectionInternal = -1;
    }

    /// <summary>
    /// Class to specify a type of Teamcenter configuration.
    /// </summary>
    public class TeamcenterConfiguration
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public TeamcenterConfiguration()
        {
            IsValidConfigurationInternal = -1;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="configName"></param>
        /// <param name="configID"></param>
        public TeamcenterConfiguration(String configName, String configID)
        {
            _ConfigruationName = configName;
            _ConfigruationID = configID;
            IsValidConfigurationInternal = -1;
        }

        /// <summary>
        /// Get the Teamcenter server connection definition at an index.
        /// </summary>
        /// <param name="index">An index indication the 0-based index of the Teamcenter server.</param>
        /// <returns>An instance of a Teamcenter server connection object.</returns>
        public TeamcenterServer GetServerDefinition(Int32 index)
        {
            // No bounds or null check. This throws if no server has been added or the index is out
            // of range.
            return TeamcenterServers[index];
        }

        /// <summary>
        /// Removes a specific Teamcenter definition.
        /// </summary>
        /// <param name="index">An index indication the 0-based index of the Teamcenter server to be removed.</param>
        public void RemoveServerDefinition(Int32 index)
        {
            if (index < 0 || index >= TeamcenterServers.Count)
                return;
            TeamcenterServers.RemoveAt(index);
        }

        /// <summary>
        /// Gets the currently selected Teamcenter server definition.
        /// </summary>
        public TeamcenterServer SelectedServerDefinition
        {
            get
            {
                if (TeamcenterServers == null || TeamcenterServers.Count==0)
                    return null;
                if (_SelectedServerDefinition < 0 ||
                        _SelectedServerDefinition >= TeamcenterServers.Count)
                    return null;
                return TeamcenterServers[_SelectedServerDefinition];
            }
        }

        /// <summary>
        /// Selects the server that matches this server path.
        /// If none exists, no server is selected.
        /// </summary>
        /// <param name="ServerPath">The file path to the server path.</param>
        /// <returns>true if a server is selected; otherwise, false.</returns>
        public bool SelectServer(string ServerPath)
        {
            if (TeamcenterServers == null || TeamcenterServers.Count == 0)
                return false;
            for (Int32 index = 0; index < TeamcenterServers.Count; index++)
            {
                // The first matching server wins. What counts as a match is up to
                // TeamcenterServer.CompareServerPath.
                if (TeamcenterServers[index].CompareServerPath(ServerPath) == 0 )
                {
                    this.SelectedIndex = index;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets or sets this configurations currently selected server index.
        /// </summary>
        public Int32 SelectedIndex
        {
            get { return _SelectedServerDefinition; }
            set { _SelectedServerDefinition = value; }
        }

        /// <summary>
        /// Gets the number of server group connection definitions.
        /// </summary>
        public Int32 ServerCount
        {
            get
            {
                if (TeamcenterServers == null)
                    return -1;
                return TeamcenterServers.Count;
            }
        }

        /// <summary>
        /// Gets the name of the configuration.
        /// </summary>
        public String Name
        {
            get { return this._ConfigruationName; }
        }

        /// <summary>
        /// Gets the "registration" ID of the configuration.
        /// e.g., for Teamcenter 10.1, this is {BCB57D12-1E66-49E1-9C78-E649D05A583C}.
        /// </summary>
        public String ID
        {
            get { return this._ConfigruationID; }
        }


        /// <summary>
        /// Selects a server definition.
        /// </summary>
        /// <param name="index">An index indication the 0-based index of the teamcenter server.</param>
        public void SelectServerDefinition(Int32 index)
        {
            _SelectedServerDefinition = index;
        }

        /// <summary>
        /// This creates new Teamcenter server (connection group) from the the given parameters.
        /// If there are any uncommented IIOP (server connection nodes).
        /// </summary>
        /// <param name="SemicolonSeparatedServers">Semicolon separated servers.</param>
        /// <param name="TeamcenterVersion">The version of teamcenter.</param>
        /// <param name="Combined2T4TFormat">A boolean whether combined2t4t format or the older format of server:port.</param>
        /// <returns>An instance of the teamcenter server connection object.</returns>
        public TeamcenterServer AddTeamcenterServers(String SemicolonSeparatedServers, Version TeamcenterVersion, bool Combined2T4TFormat)
        {
            TeamcenterServer returnValue = null;
            //first remove any extra semicolons
            var trimmedServerList = SemicolonSeparatedServers.TrimEnd(';');
            string[] servers = trimmedServerList.Split(';');
            if (servers.Length < 1)
                throw new System.Exception(Melmedex.Core.Locale.Message.Format("Incorrect Teamcenter server (IIOPServers) definition: {0}.", SemicolonSeparatedServers));
            if (TeamcenterServers == null)
                TeamcenterServers = new System.Collections.Generic.List<TeamcenterServer>();
            for (Int32 i = 0; i < servers.Length; i++)
            {
                // Blank entries between semicolons are skipped. For example "a;;b;" adds two
                // servers.
                if (!TeamcenterUtilities.IsNullEmptyOrSpaces(servers[i]))
                {
                    returnValue = new TeamcenterServer(servers[i], Combined2T4TFormat);
                    TeamcenterServers.Add(returnValue);
                }
            }

            // Adding servers resets the cached validity so the next IsValid checks again.
            IsValidConfigurationInternal = -1;
            // Returns only the last server added, or null if every entry was blank. The version
            // argument is not used.
            return returnValue;
        }

        /// <summary>
        /// Adds a specific teamcenter server with two parameters.
        /// </summary>
        /// <param name="DBName">A string indicating the server name.</param>
        /// <param name="DBPath">A string indicating the server group connection path.</param>
        /// <param name="TeamcenterVersion">A teamcenter version as a system version</param>
        public void AddTeamcenterServer(String DBName, String DBPath, Version TeamcenterVersion)
        {
            if (TeamcenterServers == null)
                TeamcenterServers = new System.Collections.Generic.List<TeamcenterServer>();
            // TeamcenterVersion is not used when the server is built.
            TeamcenterServer server = new TeamcenterServer(DBName, DBPath);
            TeamcenterServers.Add(server);
            IsValidConfigurationInternal = -1;
        }

        /// <summary>
        /// Adds a teamcenter server connection group to the list of available servers.
        /// </summary>
        /// <param name="TCServer">A teamcenter connection server object.</param>
        public void AddTeamcenterServer(TeamcenterServer TCServer)
        {
            if (TeamcenterServers == null)
                TeamcenterServers = new System.Collections.Generic.List<TeamcenterServer>();
            TeamcenterServers.Add(TCServer);
            IsValidConfigurationInternal = -1; //need to check validity again
        }

        /// <summary>
        /// Checks to see if the Teamcenter configuration is valid.
        /// </summary>
        /// <param name="ErrorHandler">An event handler for IO errors.</param>
        /// <returns>true if valid, else false.</returns>
        public bool IsValid(System.IO.ErrorEventHandler ErrorHandler)
        {
            if (IsValidConfigurationInternal < 0)
            {
                CheckValidity(ErrorHandler);
            }
            if (IsValidConfigurationInternal != 1)
                return false;
            return true;
        }

        /// <summary>
        /// Determines if this configuration is valid.
        /// </summary>
        /// <param name="ErrorHandler">An event handler.</param>
        private void CheckValidity(System.IO.ErrorEventHandler ErrorHandler)
        {
            if (TeamcenterServers == null || TeamcenterServers.Count <= 0)
            {
                IsValidConfigurationInternal = 0;
                return;
            }
            IsValidConfigurationInternal = 0;
            // Valid as soon as any one server is valid. An exception from a server counts as
            // invalid.
            foreach (TeamcenterServer teamcenterServer in TeamcenterServers)
            {
                bool isValid = false;
                try
                {
                    isValid = teamcenterServer.IsValid(ErrorHandler);
                }
                catch { }
                if (isValid)
                {
                    IsValidConfigurationInternal = 1; // only need to find one valid instance to return true
                    break;
                }
            }
        }

        /// <summary>
        /// Internal members
        /// </summary>
        internal Int32 IsValidConfigurationInternal = -1;

        // Object members

        /// <summary>
        /// The name of the configuration -- the
        /// Name attribute of the CONFIGURATION record in
        /// configuration.xml.
        /// </summary>
        private String _ConfigruationName = string.Empty;
        /// <summary>
        /// "Registration ID" of the configuration -- the
        /// ID attribute of the CONFIGURATION record in
        /// configuration.xml.
        /// </summary>
        private String _ConfigruationID = string.Empty;
        /// <summary>
        /// List of available connections into Teamcenter per platform.
        /// </summary>
        private System.Collections.Generic.List<TeamcenterServer> TeamcenterServers;
        /// <summary>
        /// Teamcenter server to use.
        /// To follow the IPSD model, this should refer to a "registered" 
        /// configuration.  (name, id).
        /// For now, however, we will use an index.  This, however, is the only change
        /// required to implement (name, id) -> find the index.
        /// </summary>
        private Int32 _SelectedServerDefinition = -1;
    }

    /// <summary>
    /// This class contains the configuration for accessing Teamcenter file through imports.
    /// An installation directory is set, and registry entries are read in
    /// to determine a configuration of servers.
    /// </summary>
    public class TeamcenterInstallationInformation
    {
        // Object methods

        /// <summary>
        /// Default constructor.  This calls the static properties to determine
        /// if there is a base install path and sets it if found.
        /// </summary>
        public TeamcenterInstallationInformation()
        {
            this.InstallDirectory = INSTALL_ROOT;
        }

        /// <summary>
        /// Constructor with a selected client installation directory.
        /// </summary>
        /// <param name="TeamcenterInstallationDirectory">The Teamcenter base installation directory, not installation path.</param>
        public TeamcenterInstallationInformation(String TeamcenterInstallationDirectory)
        {
            if (TeamcenterUtilities.IsNullEmptyOrSpaces(TeamcenterInstallationDirectory))
            {
                this.InstallDirectory = INSTALL_ROOT; // from the environment
                return;
            }
            this.InstallDirectory = TeamcenterInstallationDirectory;
        }

        /// <summary>
        /// Determines if this class is for a Unified Teamcenter (or Portal)
        /// installation.  Unified change the structure of where things are 
        /// installed and the layout of the configuration.xml file.  And,
        /// environment variable order of ahmorigin.bat changes.
        /// </summary>
        /// <returns>true if Unified, else false.</returns>
        public bool IsTeamcenterUnified()
        {
            // Compares only the Major parts, so any version whose Major is 8000 or more counts as
            // Unified, including the 8.3 constant (8000.1.0.0). Throws NullReferenceException when
            // no version can be read, because Version stays null until
            // ReadConfiguration succeeds.
            return Version.Major >= TEAMCENTER_UNIFIED.Major;
        }

        public static Boolean IsTeamcenterUnified(System.Version TeamcenterVersion)
        {
            // Same Major-only rule as the instance method. Build, revision and the date part of
            // TEAMCENTER_UNIFIED never take part.
            return TeamcenterVersion.Major >= TEAMCENTER_UNIFIED.Major;
        }

        /// <summary>
        /// Returns the system version of DB 11 ARL_CDM_RM-0060-2011-09-09
        /// (DB: 8000.1.0.20091104).  Use this static property for
        /// comparisons.
        /// </summary>
        public static System.Version TEAMCENTER_UNIFIED
        {
            get
            {
                // A new Version object comes back on every call. Compare by value, not by
                // reference.
                return new System.Version("8000.1.0.20091104");
            }
        }

        /// <summary>
        /// Returns the system version of DB 11.2 (DB: 11000.2.0.0).
        /// Use this static property for comparisons.
        /// </summary>
        public static System.Version TEAMCENTER_112
        {
            get
            {
                return new System.Version("11000.2.0.0");
            }
        }

        /// <summary>
        /// Returns the system version of DB 10.1 (DB: 10000.1.0.0).
        /// Use this static property for comparisons.
        /// </summary>
        public static System.Version TEAMCENTER_101
        {
            get
            {
                return new System.Version("10000.1.0.0");
            }
        }

        /// <summary>
        /// Returns the system version of DB 9.1 (DB: 9000.1.0.0).
        /// Use this static property for comparisons.
        /// </summary>
        public static System.Version TEAMCENTER_91
        {
            get
            {
                return new System.Version("9000.1.0.0");
            }
        }

        /// <summary>
        /// Returns the system version of DB 8.3 (DB: 8000.1.0.0).
        /// Use this static property for comparisons.
        /// </summary>
        public static System.Version TEAMCENTER_83
        {
            get
            {
                return new System.Version("8000.1.0.0");
            }
        }


        /// <summary>
        /// Returns a non-version-specific environment variable name
        /// for the root of the classic Teamcenter installation environment.
        /// See ahmorigin.bat (DB5) or environment.bat (DB7 and beyond) for details.
        /// </summary>
        /// <param name="TeamcenterVersion">
        /// The Teamcenter version as a system.version
        /// </param>
        /// <returns>
        /// The current client's install root name if able to determine.
        /// DB6 and lower, this is IMAN_ROOT; 
        /// DB7 and beyond this is TC_ROOT.
        /// Otherwise, null.
        /// </returns>
        public static String InstallRootName(System.Version TeamcenterVersion)
        {
            if (IsTeamcenterUnified(TeamcenterVersion))
                return "TC_ROOT";
            return "IMAN_ROOT";
        }

        /// <summary>
        /// Returns a non-version-specific environment variable name for 
        /// the root of the LSE installation environment.
        /// </summary>
        /// <param name="TeamcenterVersion">
        /// The Teamcenter version as a system.version.
        /// </param>
        /// <returns>
        /// The current client's teamcenter LSE root name if able to determine.
        /// DB7 and before, this is IMAN_LSE_ROOT
        /// DB8 and after, this is TC_LSE_ROOT
        /// Otherwise, null
        /// </returns>
        public static String LSERootName(System.Version TeamcenterVersion)
        {
            if (IsTeamcenterUnified(TeamcenterVersion))
                return "TC_LSE_ROOT";
            return "IMAN_LSE_ROOT";
        }

        /// <summary>
        /// Gets the installation directory from the environment:  TC_ROOT, IMAN_ROOT, or PORTAL_ROOT.
        /// </summary>
        public static String INSTALL_ROOT
        {
            get
            {
                var tcRoot = TC_ROOT;
                var imanRoot = IMAN_ROOT;
                var portalRoot = PORTAL_ROOT;
                var returnValue = tcRoot;
                // Precedence is TC_ROOT, then the parent of TPR, then IMAN_ROOT. Each later source
                // applies only while the result is still null or empty.
                if (!string.IsNullOrEmpty(portalRoot) && string.IsNullOrEmpty(returnValue))
                {
                    // pick the installation root above the portal root.
                    returnValue = Directory.GetParent(portalRoot).FullName;
                }

                if (!string.IsNullOrEmpty(imanRoot) && string.IsNullOrEmpty(returnValue))
                {
                    returnValue = imanRoot;
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Gets the IMAN_ROOT variable from the environment.
        /// </summary>
        public static String IMAN_ROOT
        {
            get { return Environment.GetEnvironmentVariable("IMAN_ROOT"); }
        }

        /// <summary>
        /// Gets the TC_ROOT variable from the environment.
        /// </summary>
        public static String TC_ROOT
        {
            get { return Environment.GetEnvironmentVariable("TC_ROOT"); }
        }

        /// <summary>
        /// Gets the PORTAL_ROOT variable from the environment.
        /// </summary>
        public static String PORTAL_ROOT
        {
            get { return Environment.GetEnvironmentVariable("TPR"); }
        }

        /// <summary>
        /// Gets or sets the system installation directory, which is TC_ROOT, IMAN_ROOT, or PORTAL_ROOT.
        /// This is not the installation path (see Teamcenter construct called TEAMCENTER_INSTALL_PATH)
        /// </summary>
        public String InstallDirectory
        {
            get { return _TeamcenterInstallationDirectory; }
            set
            {
                // Changing the directory drops the cached paths and both validity flags. The
                // configuration collection, the version and LSERootInternal stay as they were.
                _TeamcenterInstallationDirectory = value;
                ConfigurationXMLPathInternal = null;
                ImportExecutablePathInternal = null;
                IsValidDirectoryInternal = -1;
                IsValidInstallInformationInternal = -1;
            }
        }

        /// <summary>
        /// Reads in the configuration.xml file and calls the TeamcenterConfigurationReader
        /// to set the TeamcenterConfigurationCollection.
        /// All exceptions to the reading of the configuration.xml file are swallowed--
        /// invalid installation directories are not error conditions.
        /// They are some of unpleasant corner cases (such as multiple conflicting
        /// environments, environments changed subsequent to the CAD Connector
        /// opening a Workbench session (no change possible), etc.).
        /// IsValidDirectory if the correct interface to determine if the installation
        /// directory is correct or good.
        /// </summary>
        public void ReadConfiguration()
        {
            try
            {

                // Every failure is swallowed, so the collection and version keep any earlier
                // values. If the reader throws before GetVersion, the collection may be set while
                // the version stays null.
                TeamcenterConfigurationReader configReader = new TeamcenterConfigurationReader(this.ConfigurationXMLPath);
                TeamcenterConfigurationCollectionInternal = configReader.ReadConfiguration();

                TeamcenterVersionInternal = configReader.GetVersion();

            }
            catch (Exception)
            {
                // swallow it 
            }
        }

        public System.IO.ErrorEventHandler ErrorHandler;

        /// <summary>
        /// Gets the installation configurations.  
        /// </summary>
        public TeamcenterConfigurationCollection ConfigurationCollection
        {
            get { return TeamcenterConfigurationCollectionInternal; }
        }

        /// <summary>
        /// Gets the Teamcenter version in use.
        /// </summary>
        public System.Version Version
        {
            get
            {
                if (TeamcenterVersionInternal == null)
                {
                    // Reads the configuration only when the directory check passes. Otherwise this
                    // stays null, and every later call checks the directory again.
                    if (IsValidDirectory)
                        ReadConfiguration();
                }
                return TeamcenterVersionInternal;
            }
        }

        /// <summary>
        /// Gets the full path to the configuration.xml file in TC/IMAN_ROOT installation.
        /// </summary>
        public string ConfigurationXMLPath
        {
            get
            {
                if (ConfigurationXMLPathInternal != null)
                    return ConfigurationXMLPathInternal;

                // A registry value is taken as relative to the install directory. If it is rooted,
                // Path.Combine returns it unchanged.
                ConfigurationXMLPathInternal = TeamcenterUtilities.GetFromRegistry("ConfigurationXMLPath", ErrorHandler);
                if (!(TeamcenterUtilities.IsNullEmptyOrSpaces(ConfigurationXMLPathInternal)))
                    ConfigurationXMLPathInternal = Path.Combine(_TeamcenterInstallationDirectory, ConfigurationXMLPathInternal);
                else
                {
                    // Path.Combine throws ArgumentNullException when the install directory is
                    // null. Only the import-executable path guards against that.
                    ConfigurationXMLPathInternal = _TeamcenterInstallationDirectory;
                    ConfigurationXMLPathInternal = Path.Combine(ConfigurationXMLPathInternal, "install");
                    ConfigurationXMLPathInternal = Path.Combine(ConfigurationXMLPathInternal, "configuration.xml");
                }

                return ConfigurationXMLPathInternal;
            }
        }

        /// <summary>
        /// Checks the registry and the installation directory for the path to the
        /// import executable, which is import_file.exe.  First check 
        /// the registry and then the installation directory.
        /// </summary>
        public string ImportExecutablePath
        {
            get
            {
                if (ImportExecutablePathInternal != null)
                    return ImportExecutablePathInternal;

                ImportExecutablePathInternal = TeamcenterUtilities.GetFromRegistry("ImportExecutablePath", ErrorHandler);
                if (!(TeamcenterUtilities.IsNullEmptyOrSpaces(ImportExecutablePathInternal)))
                    ImportExecutablePathInternal = Path.Combine(_TeamcenterInstallationDirectory, ImportExecutablePathInternal);
                else
                {
                    ImportExecutablePathInternal = _TeamcenterInstallationDirectory;
                    // With no install directory this caches null or blanks, so an empty directory
                    // gives an empty path instead of an exception.
                    if (!TeamcenterUtilities.IsNullEmptyOrSpaces(ImportExecutablePathInternal))
                    {
                        ImportExecutablePathInternal = Path.Combine(ImportExecutablePathInternal, "bin");
                        ImportExecutablePathInternal = Path.Combine(ImportExecutablePathInternal, "import_file.exe");
                    }
                }

                return ImportExecutablePathInternal;
            }
        }

        /// <summary>
        /// Gets the LSE (local settings engine) root location.
        /// </summary>
        public string LSERoot
        {
            get
            {
                if (LSERootInternal != null)
                    return LSERootInternal;
                
                // First check the right one!  Otherwise a parent (and different installation path may be there!)
                if (Version != null)
                    LSERootInternal = Environment.GetEnvironmentVariable(LSERootName(this.Version));
                else
                {
                    // With no version known, the older IMAN_LSE_ROOT name is tried before
                    // TC_LSE_ROOT.
                    LSERootInternal = Environment.GetEnvironmentVariable("IMAN_LSE_ROOT");
                    if (TeamcenterUtilities.IsNullEmptyOrSpaces(LSERootInternal))
                        LSERootInternal = Environment.GetEnvironmentVariable("TC_LSE_ROOT");
                }
                if (TeamcenterUtilities.IsNullEmptyOrSpaces(LSERootInternal))
                {
                    // Fall back to the registry -- looks like the actual install path?
                    LSERootInternal = TeamcenterUtilities.GetFromRegistry("LSERootPath", ErrorHandler);
                }
                // Some customers mistakenly delete the environment variables.  So, rely on the reasonably good bet that the portal is a subdirectory of the installation root.
                if (TeamcenterUtilities.IsNullEmptyOrSpaces(LSERootInternal) && _TeamcenterInstallationDirectory != null)
                    LSERootInternal = Path.Combine(_TeamcenterInstallationDirectory, "portal");
                return LSERootInternal;
            }
        }

        /// <summary>
        /// Returns whether this class has valid information for importing from a Teamcenter installation.
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (IsValidInstallInformationInternal < 0)
                {
                    CheckValidity();
                }
                if (IsValidInstallInformationInternal != 1)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Determines if this is a valid Teamcenter installation.
        /// </summary>
        private void CheckValidity()
        {
            if (!IsValidDirectory)
            {
                IsValidInstallInformationInternal = 0;
                return;
            }
            // The configuration is read only once. An empty collection read earlier is never read
            // again here.
            if (TeamcenterConfigurationCollectionInternal == null)
                ReadConfiguration();
            // The answer is cached here. AddConfiguration resets it, so the next IsValid checks
            // again.
            if (TeamcenterConfigurationCollectionInternal == null || !TeamcenterConfigurationCollectionInternal.IsValid(this.ErrorHandler))
            {
                IsValidInstallInformationInternal = 0;
                return;
            }
            IsValidInstallInformationInternal = 1;
        }

        /// <summary>
        /// Returns whether this class has valid information for importing from a Teamcenter installation.
        /// </summary>
        public bool IsValidDirectory
        {
            get
            {
                if (IsValidDirectoryInternal < 0)
                    CheckDirectoryValidity();
                if (IsValidDirectoryInternal != 1)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Determines if the installation directory is good.
        /// </summary>
        private void CheckDirectoryValidity()
        {
            if (TeamcenterUtilities.IsNullEmptyOrSpaces(_TeamcenterInstallationDirectory))
            {
                IsValidDirectoryInternal = 0;
                return;
            }

            string configXMLpath = this.ConfigurationXMLPath;
            // A non-existent configuration.xml makes the directory invalid straight away. A
            // missing import executable does not.
            FileInfo fileInfo = new FileInfo(configXMLpath);
            if (!fileInfo.Exists)
            {
                IsValidDirectoryInternal = 0;
                return;
            }

            string importPath = this.ImportExecutablePath;
            FileInfo fileInfo1 = new FileInfo(importPath);
            if (!fileInfo1.Exists)
            {
                // a missing import executable only matters for a local connection
                if (ConfigurationCollection == null) {
                    // This can run ReadConfiguration from inside the directory check, before
                    // IsValidDirectoryInternal is set.
                    ReadConfiguration();
                }
                if(ConfigurationCollection!=null && ConfigurationCollection.SelectedConfigurationDefinition!=null && ConfigurationCollection.SelectedConfigurationDefinition.SelectedServerDefinition!=null ) {
                    if( ConfigurationCollection.SelectedConfigurationDefinition.SelectedServerDefinition.Type==TeamcenterServer.TeamcenterServerType.LOCAL) {
                        IsValidDirectoryInternal = 0;
                        return;
                    }   
                }
            }

            IsValidDirectoryInternal = 1;
        }

        /// <summary>
        /// Gets the path to the interface assembly to work with client version of Teamcenter.
        /// This path will be:
        ///         [awpinstall]/aisol/CADIntegration/Teamcenter/[platform]/WBPlugInTC.dll
        /// </summary>
        public string TeamcenterAssemblyPath
        {
            get
            {
                // Built once and cached. Later changes to the root or the platform are not seen.
                if (WBPlugInTCAssemblyPath == string.Empty)
                {
                    // Joins the parts with Path.DirectorySeparatorChar, for example
                    // <AwpRoot>\aisol\CADIntegration\Teamcenter\<platform>\WBPlugInTC.dll.
                    WBPlugInTCAssemblyPath = ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableValue + Path.DirectorySeparatorChar;
                    WBPlugInTCAssemblyPath += "aisol" + Path.DirectorySeparatorChar + "CADIntegration" + Path.DirectorySeparatorChar + "Teamcenter" + Path.DirectorySeparatorChar;
                    WBPlugInTCAssemblyPath += ApplicationConfiguration.DefaultConfiguration.MelmedexPlatform + Path.DirectorySeparatorChar + "WBPlugInTC.dll";
                }
                return WBPlugInTCAssemblyPath;
            }
        }


        /// <summary>
        /// This will add a new TeamcenterConfiguration to the TeamcenterConfigurationCollection.
        /// </summary>
        /// <param name="TeamcenterConfig"></param>
        public void AddConfiguration(TeamcenterConfiguration TeamcenterConfig)
        {
            if (TeamcenterConfigurationCollectionInternal == null)
            {
                TeamcenterConfigurationCollectionInternal = new TeamcenterConfigurationCollection();
            }
            TeamcenterConfigurationCollectionInternal.AddConfiguration(TeamcenterConfig);
            IsValidInstallInformationInternal = -1;
        }

        // Object members

        /// <summary>
        /// Location of the client installation directory, which is [Path to] [TC/IMAN/PORTAL]_ROOT.
        /// </summary>
        private String _TeamcenterInstallationDirectory;
        /// <summary>
        /// These are all the available configuration options.
        /// </summary>
        private TeamcenterConfigurationCollection TeamcenterConfigurationCollectionInternal;

        // Internal members
        internal string ConfigurationXMLPathInternal; // for the return value;
        internal string ImportExecutablePathInternal;
        internal string LSERootInternal;
        internal int IsValidInstallInformationInternal = -1;
        internal int IsValidDirectoryInternal = -1;
        private System.Version TeamcenterVersionInternal;

        internal String WBPlugInTCAssemblyPath = string.Empty;
    }
}
