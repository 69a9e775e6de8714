/*
 * Loads solve handler definitions from SolveHandlers.xml and answers lookups about them by handler
 * name. ParseSolveHandlers looks for the file first in the user data directory and then in the
 * install tree under the preferred language. It reads the file through ReadFile, which holds a
 * machine-wide named mutex, and turns each JobHandler element into a JobHandler record in a
 * dictionary keyed by Name. The same pass records the default handler and the in-process handler.
 * The properties and Get methods only read that dictionary and those two records, so
 * ParseSolveHandlers must run first: before it, lists are empty, lookups return empty strings or
 * false, and both handler names are null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Message = Melmedex.Core.Locale.Message;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Xml;
using Melmedex.Utilities;

namespace Melmedex.Simulation.Core
{
    public class SolveHandlerParser
    {
        // represents a JobHandler element in SolveHandlers.xml
        struct JobHandler
        {
            public string Name;
            /// <summary>
            /// For portal handlers this holds the PortalSelection text instead of a SolveManager
            /// element; for in-process handlers it stays empty, as does Queue.
            /// </summary>
            public string SolveManager;
            public string Queue;
            public bool UseRemoteSolveManager;
            public bool IsPortal;
            public bool IsNewArchitecture;
            public bool IsStandard;

            public JobHandler(string name, string solveManager, string queue, bool usesRemoteSolveManager, bool isPortal, bool isNewArchitecture, bool isStandard)
            {
                Name = name;
                SolveManager = solveManager;
                Queue = queue;
                UseRemoteSolveManager = usesRemoteSolveManager;
                IsPortal = isPortal;
                IsNewArchitecture = isNewArchitecture;
                IsStandard = isStandard;
            }
        }

        /// <summary>
        /// Keyed by handler name with the default case-sensitive comparer; for any name, the first
        /// element parsed is the one kept.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, JobHandler> jobHandlers;
        /// <summary>
        /// Stays the default struct value, with a null Name, until an entry marked Default is
        /// parsed.
        /// </summary>
        private JobHandler defaultJobHandler;
        private JobHandler inprocessJobHandler;

        /// <summary>
        /// The dictionary is created here so that lookups made before parsing see an empty set
        /// instead of a null reference.
        /// </summary>
        public SolveHandlerParser()
        {
            this.jobHandlers = new System.Collections.Generic.Dictionary<string, JobHandler>();
        }

        public void ParseSolveHandlers()
        {
            // Only the dictionary is cleared; defaultJobHandler and inprocessJobHandler keep their
            // earlier records unless an entry in the new file replaces them.
            this.jobHandlers.Clear();
            string userDataDirectory = this.GetMechanicalUserDataDirectoryPath();
            // If the directory path comes back empty, Path.Combine yields just
            // "SolveHandlers.xml", which resolves against the current working directory.
            string handlersFilePath = Path.Combine(userDataDirectory, "SolveHandlers.xml");
            if (!File.Exists(handlersFilePath))
            {
                string preferredLanguageQuery = Melmedex.Core.Preference.Queries.GetPreferredLanguageQuery.InvokeAndWait((IQueryContext)Addin.StaticHelper._context.CommandManager.RootContext);
                // The fallback file sits in a per-language folder named by the result of the
                // preferred language query.
                handlersFilePath = Path.Combine(ApplicationConfiguration.DefaultConfiguration.WorkbenchInstallRootDirectoryPath, string.Format("aisol/DesignSpace/DSPages/Language/{0}/xml/SolveHandlers.xml", preferredLanguageQuery));
                if (!File.Exists(handlersFilePath))
                {
                    // With neither file present, the method returns with an empty dictionary and
                    // raises no error.
                    return;
                }
            }
            XmlDocument xmlDocument = SolveHandlerParser.ReadFile(handlersFilePath);
            foreach (XmlNode current in xmlDocument.SelectNodes("/JobHandlerManager/JobHandler"))
            {
                bool isDefault = false;
                bool usesRemoteSolveManager = false;
                bool isPortal = false;
                bool isNewArchitecture = false;
                bool isStandard = false;
                var attributes = current.Attributes;
                foreach (XmlAttribute xmlAttribute in attributes)
                {
                    if (xmlAttribute.Name == "InProcess")
                    {
                        // Only the exact value "0" marks a handler remote; "1", any other value,
                        // or a missing InProcess attribute leaves it in-process.
                        usesRemoteSolveManager = (xmlAttribute.Value == "0");
                    }
                    else if (xmlAttribute.Name == "Default" && xmlAttribute.Value == "1")
                    {
                        isDefault = true;
                    }
                    if (xmlAttribute.Name == "Portal" && xmlAttribute.Value == "1")
                    {
                        isPortal = true;
                    }
                    if (xmlAttribute.Name == "Arch" && xmlAttribute.Value == "new")
                    {
                        isNewArchitecture = true;
                    }
                    if (xmlAttribute.Name == "Standard" && xmlAttribute.Value == "1")
                    {
                        isStandard = true;
                    }
                }
                // A JobHandler without a Name child is stored under the empty string, so only the
                // first such element survives.
                string name = string.Empty;
                XmlNode nameNode = current.SelectSingleNode("Name");
                if (nameNode != null)
                {
                    name = nameNode.InnerText;
                }
                string solveManager = string.Empty;
                string queue = string.Empty;
                // In-process handlers never read SolveManager, PortalSelection or Queue, so those
                // stay empty even when the elements are present.
                if (usesRemoteSolveManager)
                {
                    if (isPortal)
                    {
                        XmlNode portalSelectionNode = current.SelectSingleNode("PortalSelection");
                        if (portalSelectionNode != null)
                        {
                            solveManager = portalSelectionNode.InnerText;
                        }
                    }
                    else
                    {
                        XmlNode solveManagerNode = current.SelectSingleNode("SolveManager");
                        if (solveManagerNode != null)
                        {
                            solveManager = solveManagerNode.InnerText;
                        }
                    }
                    XmlNode queueNode = current.SelectSingleNode("Queue");
                    if (queueNode != null)
                    {
                        queue = queueNode.InnerText;
                    }
                }
                // A later element that repeats a name is dropped whole, including any Default flag
                // it carries.
                if (!this.jobHandlers.ContainsKey(name))
                {
                    var item = new SolveHandlerParser.JobHandler(name, solveManager, queue, usesRemoteSolveManager, isPortal, isNewArchitecture, isStandard);
                    this.jobHandlers.Add(name, item);
                    if (isDefault)
                    {
                        // If several kept entries are marked Default, the last one parsed wins.
                        this.defaultJobHandler = item;
                    }
                    if (!usesRemoteSolveManager)
                    {
                        // Likewise, the last kept in-process entry becomes the in-process handler.
                        this.inprocessJobHandler = item;
                    }
                }
            }
        }

        public System.Collections.Generic.IEnumerable<string> RemoteSolveManagerSolveHandlerNames
        {
            get
            {
                // The getter runs lazily and reads the dictionary only when the caller enumerates.
                // Calling ParseSolveHandlers mid-enumeration makes MoveNext throw
                // InvalidOperationException. Names come out in dictionary enumeration order, which
                // is not guaranteed.
                System.Collections.Generic.Dictionary<string, SolveHandlerParser.JobHandler>.KeyCollection.Enumerator enumerator = this.jobHandlers.Keys.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    string key = enumerator.Current;
                    // For example, a remote, non-portal handler with Arch="new" is listed, while
                    // the same handler with neither Arch="new" nor Standard="1" is left out;
                    // portal handlers never appear here.
                    if (this.jobHandlers[key].UseRemoteSolveManager && !this.jobHandlers[key].IsPortal && (this.jobHandlers[key].IsNewArchitecture || this.jobHandlers[key].IsStandard))
                    {
                        yield return key;
                    }
                }
            }
        }

        public System.Collections.Generic.IEnumerable<string> PortalSolveHandlerNames
        {
            get
            {
                System.Collections.Generic.Dictionary<string, SolveHandlerParser.JobHandler>.KeyCollection.Enumerator enumerator = this.jobHandlers.Keys.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    string key = enumerator.Current;
                    // Portal handlers are listed whether remote or in-process, since IsPortal
                    // comes from the attribute alone.
                    if (this.jobHandlers[key].IsPortal)
                    {
                        yield return key;
                    }
                }
            }
        }

        public string DefaultSolveHandlerName
        {
            get
            {
                // Returns null when no kept entry carried Default="1".
                return this.defaultJobHandler.Name;
            }
        }

        public string InProcessSolveHanderName
        {
            get
            {
                // Returns null when no kept entry was in-process.
                return this.inprocessJobHandler.Name;
            }
        }

        public string GetSolveManager(string solveHandlerName)
        {
            // Null, empty and unknown names all give an empty string, the same result as a known
            // handler with no solve manager.
            if (!string.IsNullOrEmpty(solveHandlerName) && this.jobHandlers.ContainsKey(solveHandlerName))
            {
                return this.jobHandlers[solveHandlerName].SolveManager;
            }
            return string.Empty;
        }

        public string GetQueue(string solveHandlerName)
        {
            if (!string.IsNullOrEmpty(solveHandlerName) && this.jobHandlers.ContainsKey(solveHandlerName))
            {
                return this.jobHandlers[solveHandlerName].Queue;
            }
            return string.Empty;
        }

        public bool CanUseRemoteSolveManager(string solveHandlerName)
        {
            // The check short-circuits, so a null or unknown name gives false without indexing the
            // dictionary.
            return !string.IsNullOrEmpty(solveHandlerName) && this.jobHandlers.ContainsKey(solveHandlerName) && this.jobHandlers[solveHandlerName].UseRemoteSolveManager;
        }

        public bool IsValidSolveHandlerName(string solveHandlerName)
        {
            // Unlike the other lookups, this one does not screen out null; Dictionary.ContainsKey
            // throws ArgumentNullException for a null key.
            return this.jobHandlers.ContainsKey(solveHandlerName);
        }

        private string GetMechanicalUserDataDirectoryPath()
        {
            if (System.Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                return ApplicationConfiguration.DefaultConfiguration.UserDataDirectoryPath;
            }
            if (System.Environment.OSVersion.Platform == PlatformID.Unix)
            {
                string variable = System.Environment.GetEnvironmentVariable("HOME");
                if (!string.IsNullOrEmpty(variable))
                {
                    // For example, HOME=/home/u gives /home/u/.mw/Application Data/Melmedex/
                    // followed by the version directory string.
                    return string.Format("{0}/.mw/Application Data/Melmedex/{1}", variable, ApplicationConfiguration.DefaultConfiguration.VersionInfo.DirectoryString);
                }
            }
            // Other platforms, and Unix without HOME, get an empty string.
            return string.Empty;
        }

        private static XmlDocument ReadFile(string filePath)
        {
            var xmlDocument = new XmlDocument();
            // With no resolver set, LoadXml fetches no external DTDs or entities that the file
            // references.
            xmlDocument.XmlResolver = null;
            string dottedFullFrameworkVersionString = ApplicationConfiguration.DefaultConfiguration.VersionInfo.DottedFullFrameworkVersionString;
            // Doubled braces escape to literal braces, so a version string of 1.2.3 yields
            // Global\{1.2.3}. The Global prefix shares the mutex across sessions on the machine.
            string mutexName = string.Format("Global\\{{{0}}}", dottedFullFrameworkVersionString);
            string fileText = string.Empty;
            bool createdNew;
            // Granting full control to the Everyone SID lets processes running under other
            // accounts open and wait on the same mutex.
            var mutexAccessRule = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), MutexRights.FullControl, AccessControlType.Allow);
            var mutexSecurity = new MutexSecurity();
            mutexSecurity.AddAccessRule(mutexAccessRule);
            using (var mutex = new Mutex(false, mutexName, out createdNew, mutexSecurity))
            {
                bool lockTaken = false;
                try
                {
                    // Waits up to ten seconds for another holder to finish with the file before
                    // giving up.
                    lockTaken = mutex.WaitOne(10000, false);
                    if (!lockTaken)
                    {
                        throw new UserReadableFailureException(Message.Format("Timeout attempting to load Mechanical Solver Handlers at {0}", filePath));
                    }
                    // FileShare.Read lets other readers open the file while this one has it open.
                    using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        using (var streamReader = new StreamReader(fileStream))
                        {
                            fileText = streamReader.ReadToEnd();
                        }
                    }
                }
                catch (AbandonedMutexException)
                {
                    // WaitOne throws AbandonedMutexException when the previous owner exited
                    // without releasing, but the thread still gains ownership. Setting lockTaken
                    // makes the finally block release it.
                    lockTaken = true;
                    fileText = File.ReadAllText(filePath);
                }
                finally
                {
                    if (lockTaken)
                    {
                        // The mutex is released only when owned, because ReleaseMutex throws when
                        // the calling thread does not own it.
                        mutex.ReleaseMutex();
                    }
                }
            }
            // An empty file is reported as a load failure instead of being passed to the parser.
            if (string.IsNullOrEmpty(fileText))
            {
                throw new UserReadableFailureException(Message.Format("Failed to load Mechanical Solver Handlers at {0}", filePath));
            }
            try
            {
                xmlDocument.LoadXml(fileText);
            }
            catch (System.Exception)
            {
                // Any parse error is replaced by the same user-readable failure, so the original
                // exception does not reach the caller.
                throw new UserReadableFailureException(Message.Format("Failed to load Mechanical Solver Handlers at {0}", filePath));
            }
            return xmlDocument;
        }
    }
}
