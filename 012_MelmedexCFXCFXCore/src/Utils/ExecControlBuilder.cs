using System;
using System.Linq;
using Melviren.CCL;
using System.Text;

namespace Melmedex.CFX.CFXCore.Utils
{
    /// <summary>
    /// CCL builder class for the final UDF control parameter. 
    /// Completely reads in a excControl source map parameter and adds (substracts?) settings from it.
    /// </summary>
    public class ExecControlBuilder
    {
        /// <summary>
        /// The CCL tree being edited; every change goes through it until GetFinalExecControl.
        /// </summary>
        private CCLAPI _api;
        /// <summary>
        /// True when built from an empty string; this decides where GetFinalExecControl inserts
        /// "&amp;replace".
        /// </summary>
        private bool _fromEmpty = false;
        /// <summary>
        /// Set by SetInitialValuesFile; with _fromEmpty it makes only the initial values section a
        /// replace.
        /// </summary>
        private bool _overrideIC = false;
        /// <summary>
        /// Once set, every mutating method throws InvalidOperationException.
        /// </summary>
        private bool _finalized = false;

        #region "CCL path names"

        // Some paths to use later when editing
        const string c_execRoot = "/SIMULATION CONTROL/EXECUTION CONTROL";
        const string c_runDefRoot = "/SIMULATION CONTROL/EXECUTION CONTROL/RUN DEFINITION";
        const string c_initialValuesObject = "INITIAL VALUES SPECIFICATION";
        const string c_runInitialisation = c_runDefRoot + "/" + c_initialValuesObject;
        const string c_defFile = "/SIMULATION CONTROL/EXECUTION CONTROL/RUN DEFINITION/Solver Input File";
        // MFX specific
        const string c_mfxRunControl = "/SIMULATION CONTROL/EXECUTION CONTROL/MFX RUN CONTROL";
        const string c_mfxSolverControlMelmedexInstallationRoot = "/SIMULATION CONTROL/EXECUTION CONTROL/MFX RUN CONTROL/MFX SOLVER CONTROL/MELMEDEX Installation Root";
        const string c_mfxRunDefinition = "/SIMULATION CONTROL/EXECUTION CONTROL/MFX RUN CONTROL/MFX RUN DEFINITION";
        string c_restartMELMEDEXRun = c_mfxRunDefinition + "/Restart MELMEDEX Run";
        string c_previousANSYSDB = c_mfxRunDefinition + "/Previous MELMEDEX Run Database";
        string c_mfxRunMode = c_mfxRunDefinition + "/MFX Run Mode";

        #endregion

        #region "CCL path name exclusions"

        /// <summary>
        /// Workbench-only sections removed from the final CCL.
        /// </summary>
        private static string[] c_filterList = new string[] { "/WORKBENCH NOTIFICATION", "/WORKBENCH CONTROL" };
        const string c_wbControl = "/WORKBENCH CONTROL";
        const string c_resumeFromExisting = c_wbControl + "/Resume From Existing Solution";

        #endregion

        /// <summary>Constructor</summary>
        /// <param name="execControl">
        /// The original execControl from the CFX Setup (*.def file).
        /// Could be an empty string in which case a new CCL structure will be constructed manually using the available API's
        /// </param>
        public ExecControlBuilder(string execControl)
        {
            // Create a new api
            _api = new CCLAPI();
            
            // Check if need to create exec control from empty. If a definition file was used to start the run, the parameter does
            // not exist. If from scratch run, the parameter exists but is empty.
            if (execControl.Length == 0)
            {
                // Nothing is loaded, so the tree is empty and later setters create paths through
                // EnsureParamExists.
                _fromEmpty = true;
                return;
            }

            // Load the CCL and proceed as usual.
            _api.LoadCCLData(execControl);
        }

        /// <summary>
        /// Returns whether the parameter "Resume from Existing Solution" is on or off.
        /// </summary>
        public bool ResumeFromExisting
        {
            get
            {
                // A missing parameter counts as off instead of raising an error.
                return _api.HavePath(c_resumeFromExisting) ? _api.GetLogicalValue(c_resumeFromExisting) : false;
            }
        }


        /// <summary>
        /// Returns whether a valid MELMEDEX Installation Root was detected. This is used for the MFX-DX hack
        /// </summary>
        public bool HasMelmedexInstallationRoot
        {
            get
            {
                return _api.HavePath(c_mfxSolverControlMelmedexInstallationRoot);
            }
        }

        /// <summary>
        /// Sets the Solver Input File in the current CCL. If it exists it is overwritten. If not it is appended.
        /// </summary>
        /// <param name="fileName">Name of the solver *.def</param>
        public void SetSolverInputFile(string fileName)
        {
            if (_finalized)
            {
                throw new InvalidOperationException("Final CCL already generated. No further modifications permitted!");
            }

            // Creates the parameter and any missing parent objects, and throws if the path is an
            // object.
            EnsureParamExists(c_defFile);

            // Only the file name is kept; any directory part of the argument is dropped.
            string baseFileName = System.IO.Path.GetFileName(fileName);
            _api.SetStringValue(c_defFile, baseFileName);
        }

        /// <summary>
        /// Sets the Initial Values File in the current CCL. Always appends a override to the section. 
        /// </summary>
        /// <param name="fileName">The file to be used as initial values.</param>
        public void SetInitialValuesFile(string fileName, bool interp)
        {
            if (_finalized)
            {
                throw new InvalidOperationException("Final CCL already generated. No further modifications permitted!");
            }

            // Remove the current initial values, as they are about to be overriden.
            if (_api.HavePath(c_runInitialisation))
            {
                // The old object is deleted before loading the section below so its contents do
                // not merge with the new initial values.
                _api.DeleteObj(c_runInitialisation);
            }

            // fileName is inserted verbatim into CCL text, so a value with a line break would
            // change the structure.
            string section =
            @"
SIMULATION CONTROL:
    EXECUTION CONTROL:
        RUN DEFINITION:
            &replace INITIAL VALUES SPECIFICATION:
                INITIAL VALUES:Workbench Initial Values
                    Option = Results File
                    File Name = " + fileName +
@"
                END
                INITIAL VALUES CONTROL:
                    Use Mesh From = Solver Input File
                    Continue History From = Workbench Initial Values
                END
            END
        END
    END
END
";
            // Finally load the section above.
            _api.LoadCCLData(section);

            // Mark for override
            _overrideIC = true;
        }

        /// <summary>
        /// Reconfigures the exec control object to be an MFX restart
        /// </summary>
        /// <param name="dbFile">DB File from which the CFX should restart</param>
        public void SetMFXRestart(string dbFile)
        {
            if (_finalized)
            {
                throw new InvalidOperationException("Final CCL already generated. No further modifications permitted!");
            }

            // Create the run mode parameter if it doesn't exist
            if (!_api.HavePath(c_mfxRunMode))
            {
                // The run mode is set only when absent; an existing mode is left alone.
                EnsureParamExists(c_mfxRunMode);
                _api.SetStringValue(c_mfxRunMode, "Start MELMEDEX and CFX");
            }

            // Restart MELMEDEX, with the right database
            EnsureParamExists(c_restartMELMEDEXRun);
            _api.SetStringValue(c_restartMELMEDEXRun, "On");
            EnsureParamExists(c_previousANSYSDB);
            _api.SetStringValue(c_previousANSYSDB, dbFile);
        }

        /// <summary>
        /// Building the exec control finished, before returning the exec control string
        /// </summary>
        /// <returns>The expanded CCL on the resulting exec control build.</returns>
        public string GetFinalExecControl()
        {
            // Remove any unneccesary sections
            foreach (string unwantedPath in c_filterList)
                if (_api.HavePath(unwantedPath))
                    _api.DeleteObj(unwantedPath);

            // Mark as finalized so that further changes are prohibited
            _finalized = true;

            // Get the expanded CCL
            string ccl = _api.GetExpandedCCL();

            // #18054 - Now need to add the &replace command if required
            if (_fromEmpty && _overrideIC && ccl.Contains("INITIAL VALUES SPECIFICATION:"))
            {
                // From empty, only the initial values object is marked replace, so the rest merges
                // with the solver's own settings.
                ccl = ccl.Insert(ccl.IndexOf("INITIAL VALUES SPECIFICATION:"), "&replace ");
            }
            else if (!_fromEmpty)
            {
                // With loaded CCL the whole SIMULATION CONTROL block becomes a replace. IndexOf
                // returning -1 would make Insert throw, so the expanded CCL must contain
                // "SIMULATION CONTROL:".
                ccl = ccl.Insert(ccl.IndexOf("SIMULATION CONTROL:"), "&replace ");
            }

            return ccl;
        }

        /// <summary>
        /// Helper function to create a parameter along with any missing containing objects.
        /// </summary>
        /// <param name="paramPath">Absolute CCL path of the parameter to create</param>
        private void EnsureParamExists(string paramPath)
        {
            // Is it already there?
            if (_api.HavePath(paramPath))
            {
                // We have an existing thing.  Better check that it's a parameter and not an object.
                if (_api.IsObject(paramPath))
                    throw new InvalidOperationException("Invalid CCL parameter path, already exists as an object:\n" + paramPath);
                else
                    // It's a parameter, we are done here.
                    return;
            }

            // Split the path into its constituent parts
            string[] segmentedPath = paramPath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);

            // Builds the prefixes one segment at a time: "/A/B/C" checks "/A", then "/A/B"; the
            // last segment is the parameter.
            StringBuilder builder = new StringBuilder();

            // Start with the root and ensure the tree of tree objects are all
            // there
            for (int segment = 0; segment < segmentedPath.Length - 1; ++segment)
            {
                builder.Append("/");
                builder.Append(segmentedPath[segment]);

                if (!_api.HavePath(builder.ToString()))
                {
                    // Create an object
                    _api.CreateObject(builder.ToString());
                }
                else if (!_api.IsObject(builder.ToString()))
                {
                    // A parameter sitting where a parent object is needed cannot be turned into an
                    // object.
                    throw new InvalidOperationException("Cannot create object, already exists as parameter:\n" + builder.ToString());
                }
            }

            // Create the parameter
            _api.CreateParam(paramPath, "");
        }

        /// <summary>
        /// Helper function to remove intial values mapping from the final CCL. Used for mixing and updateing dp updates.
        /// </summary>
        internal void ClearInitialValues()
        {
            if (_finalized)
            {
                throw new InvalidOperationException("Final CCL already generated. No further modifications permitted!");
            }

            // Remove the current initial values, as they are about to be overriden.
            if (_api.HavePath(c_runInitialisation))
            {
                _api.DeleteObj(c_runInitialisation);
            }
        }

        /// <summary>
        /// Helper function to remove the CFX host and parallel environments in order to avoid clashing with MFX configuration.
        /// </summary>
        internal void ClearParallelHostLibraryAndEnvironment()
        {
            if (_finalized)
            {
                throw new InvalidOperationException("Final CCL already generated. No further modifications permitted!");
            }

            // Remove the current CFX specific host and parallel configuration
            if (_api.HavePath("SIMULATION CONTROL/EXECUTION CONTROL/PARALLEL HOST LIBRARY"))
            {
                _api.DeleteObj("SIMULATION CONTROL/EXECUTION CONTROL/PARALLEL HOST LIBRARY");
            }

            if (_api.HavePath("SIMULATION CONTROL/EXECUTION CONTROL/SOLVER STEP CONTROL/PARALLEL ENVIRONMENT"))
            {
                _api.DeleteObj("SIMULATION CONTROL/EXECUTION CONTROL/SOLVER STEP CONTROL/PARALLEL ENVIRONMENT");
            }
        }
    }
}
