/*
 * Records one solver run's settings (multi-config flag, continue-run flag and run name) and
 * derives from them the names and full paths of the run's output, result, error-result,
 * run-directory and messages files. The internal constructor copies these settings from a
 * CFXRunStartAssistant when a task is started, and the two container constructors hand building to
 * the data-model base class. The path methods join a working directory supplied by the caller with
 * the derived names. The two Has methods check the file system for the result files.
 */
using System;
using System.IO;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.CFX.CFXCore.Utils;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.CFX.CFXCore.Data
{
    [DataEntity(EntityName, Exposure = ExposureLevel.None, Usage = SpecUsage.EntityTree)]
    public class CFXPersistedRunData : PersistedTaskData
    {
        /// <summary>
        /// Serves both as the entity name in the attribute and as the name passed to the base class
        /// for runs created from a task.
        /// </summary>
        private const string EntityName = "CFXPersistedRunData";               

        /// <summary>
        /// Passes a null name, leaving naming to the base class.
        /// </summary>
        public CFXPersistedRunData(DataObjectContainer container) : base(null, container)
        {
        }

        public CFXPersistedRunData(string name, DataObjectContainer container) : base(name, container)
        {
        }  

        /// <summary>
        /// Only the assistant is checked here; the task goes to the base class unchecked.
        /// </summary>
        internal CFXPersistedRunData(SolverTask task, CFXRunStartAssistant runStartAssistant) : base(EntityName, task)
        {
            if (runStartAssistant == null)
            {
                throw new ArgumentNullException("runStartAssistant");
            }

            isMultiConfig = runStartAssistant.IsMultiConfig;
            isContinueRun = runStartAssistant.IsContinueRun;
            runName = runStartAssistant.RunName;
        }

        [Spec(Access = SpecAccess.ReadOnly)]
        public bool IsContinueRun
        {
            get
            {
                return isContinueRun;
            }
            set
            {
                isContinueRun = value;
            }
        }

        [Spec(Access = SpecAccess.ReadOnly)]
        public bool IsMultiConfig
        {
            get
            {
                return isMultiConfig;
            }
            set
            {
                isMultiConfig = value;                
            }
        }

        [Spec(Access = SpecAccess.ReadOnly)]
        public string RunName
        {
            get
            {
                return runName;
            }
            set
            {
                runName = value;
            }
        }

        internal string OutputFileName
        {
            get
            {
                // For RunName "case1" this gives "case1.out", whatever the configuration mode.
                return RunName + ".out";
            }
        }        

        internal string ResultFileName
        {
            get
            {
                // With RunName "case1" a multi-config run gives "case1.mres", otherwise
                // "case1.res".
                if (IsMultiConfig)
                {
                    return RunName + ".mres";
                }

                return RunName + ".res";
            }
        }

        internal string ErrorResultFileName
        {
            get
            {
                // Adds ".err" to the same name that ResultFileName would give.
                if (IsMultiConfig)
                {
                    return RunName + ".mres.err";
                }

                return RunName + ".res.err";
            }            
        }

        internal string RunDirectoryName
        {
            get
            {
                // A multi-config run uses the bare run name as its directory, while a single run
                // adds ".dir", giving "case1.dir".
                if (IsMultiConfig)
                {
                    return RunName;
                }

                return RunName + ".dir";
            }
        }

        internal string MessagesFileName
        {
            get
            {
                // Fixed and independent of RunName, so every run in the same working directory
                // points to the same messages file.
                return "gui_err.txt";
            }
        }

        /// <summary>
        /// Only tests that the file exists; the result depends on IsMultiConfig and RunName at the
        /// time of the call.
        /// </summary>
        internal bool HasErrorResultFile(string workingDirectory)
        {
            return File.Exists(GetFullErrorResultFilePath(workingDirectory));
        }

        internal bool HasResultFile(string workingDirectory)
        {
            return File.Exists(GetFullResultFilePath(workingDirectory));
        }

        internal string GetFullErrorResultFilePath(string workingDirectory)
        {
            // Path.Combine throws ArgumentNullException if workingDirectory is null.
            return Path.Combine(workingDirectory, ErrorResultFileName);
        }

        internal string GetFullResultFilePath(string workingDirectory)
        {
            return Path.Combine(workingDirectory, ResultFileName);
        }    

        internal string GetFullRunDirectoryPath(string workingDirectory)
        {
            return Path.Combine(workingDirectory, RunDirectoryName);
        }

        internal string GetFullMessagesFilePath(string workingDirectory)
        {
            return Path.Combine(workingDirectory, MessagesFileName);
        }

        bool isMultiConfig;
        bool isContinueRun;
        string runName;
    }
}
