/*
 * Drives a selectable property of a mechanical user object that names an upstream source system,
 * lists its candidates, checks the choice and reads data from the source's solution folder.
 * onactivate fills the options, either from the imported assembly sources or from the single
 * geometry's 'Source' property. onvalidate and the isvalid chain work on the chosen value. The
 * journaling engine runs script text built here, and results come back through an output
 * dictionary whose key matches a global the script assigns. Every script builder,
 * GetSolutionDirectoryName and CreateIdMapping read the selected id from _prop.Value.
 * GetSolutionFileName caches its last hit in _solutionFileName.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Common.Mesh;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Mechanical;
using Melmedex.ACT.Mechanical.User;
using Melmedex.Common.Interop.MelvirenCoreObjects;
using Melmedex.Common.Interop.DSObjectsAuto;
using Melmedex.Common.Interop.WBPropertyBrowsing;
using MechanicalTools;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// Holds the extension API, the owning user object and the property it serves; many methods
    /// read the selected id through the stored _prop rather than through their prop parameter.
    /// </summary>
    public class SelectSource
    {
        #region Custom Structures

        /// <summary>
        /// Custom structure for readability purposes.
        /// </summary>
        public struct Idmapping
        {
            /// <summary>
            /// Columns of one mapping-file line, in file order: column 0 is kept as text and
            /// columns 1 to 6 are parsed as 64-bit integers.
            /// </summary>
            public string transferId;
            public long protoId;
            public long refId;
            public long partID;
            /// <summary>
            /// CheckMapping reads only the last three fields: the minimum locates an element, and
            /// the maximum and count are compared with that element's body region.
            /// </summary>
            public long elementIdsMin;
            public long elementIdsMax;
            public long elementIdsCount;
        }

        /// <summary>
        /// Solver unit system values of the analysis settings.
        /// </summary>
        private enum SolverUnitSystem
        {
            /// <summary>
            /// HasConsistentUnitSystem compares these numbers with SelectedSolverUnitSystem, and
            /// each member pairs with the DS_SOLV_ string of the same suffix.
            /// </summary>
            CGS = 5,
            NMM = 6,
            BFT = 7,
            BIN = 8,
            UMKS = 10,
            MKS = 11
        }

        #endregion

        #region Fields

        /// <summary>
        /// Supplies the data model, the geometry, the analysis list and the application that gives
        /// both logging and the journaling engine.
        /// </summary>
        private readonly IMechanicalExtAPI _extApi;
        protected readonly IUserObject _entity;
        private readonly ISimProperty _prop;
        /// <summary>
        /// Set by onactivate to record whether the option list came from an assembly or from a
        /// single geometry; protected so derived classes can read it.
        /// </summary>
        protected bool bassembly;
        /// <summary>
        /// Path of the result file found by the last GetSolutionFileName call, or empty when that
        /// call found no file.
        /// </summary>
        private string _solutionFileName = "";
        #endregion


        #region Constructor

        /// <summary>
        /// SelectSource constructor.
        /// </summary>
        /// <param name="api"><see cref="IMechanicalExtAPI"/></param>
        /// <param name="entity"><see cref="IUserObject"/></param>
        /// <param name="prop"><see cref="ISimProperty"/></param>
        public SelectSource(IMechanicalExtAPI api, IUserObject entity, ISimProperty prop)
        {
            //Copying the parameters to the fields
            _extApi = api;
            _entity = entity;
            _prop = prop;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Method for json file.
        /// </summary>
        /// <param name="entity"><see cref="IUserObject"/></param>
        /// <param name="prop"><see cref="ISimProperty"/></param>
        public void onadd(IUserObject entity, ISimProperty prop)
        {
            // A freshly added object starts at -1 rather than at any listed option; the real
            // choices appear only when onactivate fills the options.
            prop.Value = -1;
        }

        /// <summary>
        /// Method for json file.
        /// </summary>
        /// <param name="load"><see cref="IUserObject"/></param>
        /// <param name="prop"><see cref="ISimProperty"/></param>
        /// <param name="val"><see cref="System.Object"/></param>
        /// <returns></returns>
        public string getvalue(IUserObject load, ISimProperty prop, object val)
        {
            // Null maps to null rather than to empty text, so callers can tell an unset value from
            // an empty one.
            if (val == null)
            {
                return null;
            }
            return val.ToString();
        }

        /// <summary>
        /// Returns the actual value as a string.
        /// </summary>
        /// <returns></returns>
        internal object GetValue()
        {
            // The entity is cast to IUserLoad only to match getvalue's signature; getvalue ignores
            // that argument, so a null from the cast does no harm.
            object val = _prop.InternalValue;
            return getvalue(_entity as IUserLoad, _prop, val);
        }

        /// <summary>
        /// Returns the value as an unsigned integer.
        /// </summary>
        /// <returns></returns>
        internal UInt32 GetInternalValue()
        {
            // Convert.ToUInt32 throws on negative or non-numeric values, so this needs a value
            // that already holds a real option id rather than the -1 set by onadd.
            return Convert.ToUInt32(_prop.InternalValue);
        }

        /// <summary>
        /// Method for json file.
        /// </summary>
        /// <param name="load"><see cref="IUserObject"/></param>
        /// <param name="prop"><see cref="ISimProperty"/></param>
        public void onactivate(IUserObject load, ISimProperty prop)
        {
            //Remove all the cached values for the current user load.
            prop.Options.Clear();

            // Add the id of the model modal solution
            IAnalysis analysis = ((IMechanicalUserObject)(load as IMechanicalUserLoad)).Analysis;
            // Options are filled only when the load belongs to an analysis; otherwise the list
            // stays empty after the clear above.
            if (analysis != null)
            {
                // Retrieve the geometry of the model
                Geometry geometry = _extApi.DataModel.Project.Model.Geometry;

                // For an assembly the options are internal source names of the imported
                // assemblies, and value2string later turns them into display names.
                if (geometry.Type == "Model Assembly")
                {
                    bassembly = true;
                    //If geometry type is assembly, then obtain all the file sources
                    var dict = getFileAssemblyOptions();
                    var keys = dict.Keys;
                    foreach (var key in keys)
                    {
                        prop.AddOption(key);
                    }
                }
                else
                {
                    bassembly = false;
                    // A single geometry offers exactly one option: the 'Source' property of the
                    // first child of the first part, or empty text when none is found.
                    prop.AddOption(getSourceName(geometry));
                }
            }
        }

        /// <summary>
        /// If field value was modified, then load the values of the new geometry.
        /// </summary>
        /// <param name="load"><see cref="IUserObject"/></param>
        /// <param name="prop"><see cref="ISimProperty"/></param>
        public void onvalidate(IUserObject load, ISimProperty prop)
        {
            // Nothing is refreshed unless the chosen source runs on an allowed solver;
            // IsValidSystem already logs an error when it does not.
            if (IsValidSystem())
            {
                MechanicalApplication scriptsApp = _extApi.Application as MechanicalApplication;
                if (scriptsApp != null)
                {
                    JournalingScriptEngine jEnginePython = scriptsApp.ScriptByName("journaling") as JournalingScriptEngine;
                    // Uses the stored _prop, not the prop argument, so the stored property must be
                    // the one being validated.
                    var value = _prop.Value.ToString();
                    if (!string.IsNullOrEmpty(value))
                    {
                        //Actualize the time
                        var command = GetSourceSystemTime(value);
                        // The script reads no inputs; the 'dict' output key is seeded with the
                        // name of the global the time script assigns and is read back after
                        // execution.
                        var input = new System.Collections.Generic.Dictionary<string, object>();
                        var output = new System.Collections.Generic.Dictionary<string, object>();
                        output["dict"] = "";
                        // Without a journaling engine the command is skipped, the seeded empty
                        // string stays in the output and the dictionary cast below yields null.
                        if (jEnginePython != null) jEnginePython.ExecuteCommand(command, input, output);
                        var resultdict = (output.ContainsKey("dict") ? output["dict"] : null);
                        if (resultdict != null)
                        {
                            // The script returns a .NET Dictionary only when a source is found,
                            // and only that object passes this cast; otherwise Time keeps its
                            // previous value.
                            var dict = resultdict as System.Collections.Generic.Dictionary<string, object>;
                            if (dict != null)
                            {
                                const string time = "Time";
                                if (dict.ContainsKey(time))
                                {
                                    var val = dict[time];
                                    var id = LSDynaSolverExtension.ID_End_Time;
                                    // A time below double.Epsilon, that is zero or negative, is
                                    // replaced with ID_End_Time. For example a time of 0.0 shows
                                    // the end-time text, while 2.5 is stored as "2.5".
                                    _entity.Properties["Time"].Value = Convert.ToDouble(val) < double.Epsilon ? id : val.ToString();
                                }

                                // Refresh the controller;
                                var userObject = load as MechanicalUserLoad;
                                if (userObject != null)
                                {
                                    // Calling onhide and then onshow on the controller re-runs its
                                    // display hooks after Time has changed; other controller types
                                    // are left alone.
                                    var controller = userObject.Controller as ImportedStressController;
                                    if (controller != null)
                                    {
                                        controller.onhide(userObject);
                                        controller.onshow(userObject);
                                    }
                                }
                            }
                        }

                        //Get the mapping
                        List<Idmapping> idmaps = CreateIdMapping();

                        //Check mapping
                        if (!CheckMapping(idmaps))
                        {
                            // The mismatch is only logged, and the selection is kept.
                            WriteErrorMessage("Element numbering of the selected source differs from the current mesh :" + _entity.Caption);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Check the mapping.
        /// </summary>
        /// <param name="mapping">Mapping object.</param>
        private bool CheckMapping(IEnumerable<Idmapping> mapping)
        {
            // Rows that fail no test pass, so an empty mapping or a row whose minimum id is absent
            // from the mesh yields true. A row fails when its minimum id gives no element, or when
            // that element's body region lacks the maximum id or has another element count. For
            // example, min 1, max 500 and count 500 pass when element 1's region holds element 500
            // and has 500 elements.
            foreach (Idmapping idmap in mapping)
            {
                // The cast and the mesh lookup are repeated for each row; if the entity is not a
                // mechanical user object, every row is skipped and the check passes.
                IMechanicalUserObject userObject = _entity as IMechanicalUserObject;
                if (userObject != null)
                {
                    IMeshData meshData = userObject.Analysis.MeshData;

                    // The 64-bit ids from the file are narrowed to int for the mesh lookups.
                    int id = (int)idmap.elementIdsMin;
                    if (meshData.ElementIds.Contains(id))
                    {
                        var element = meshData.ElementById(id);

                        if (element == null)
                        {
                            return false;
                        }
                        // Only an ElementWrapper exposes the owning body; any other element type
                        // passes without the region test.
                        var wrapper = element as ElementWrapper;
                        if (wrapper != null)
                        {
                            // The body id doubles as the mesh region id, so the region compared is
                            // the whole body that contains the element.
                            IMeshRegion region = meshData.MeshRegionById((wrapper.GetBody()).Id);
                            if (!region.ElementIds.Contains((int)idmap.elementIdsMax) || region.ElementCount != idmap.elementIdsCount)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Reads the id mapping of the selected source from its mapping file.
        /// </summary>
        /// <returns></returns>
        private List<Idmapping> CreateIdMapping()
        {
            // An empty list comes back whenever a step fails: no mechanical user object, no
            // analysis, no application, no engine, an empty value, no directory name or no mapping
            // file.
            List<Idmapping> _idmapping = new List<Idmapping>();
            // The mapping file is looked for in the source's MECH folder, while the script below
            // repeats the same directory-name query to build the file name.
            string directory = GetSolutionDirectoryName();
            IMechanicalUserObject userObject = _entity as IMechanicalUserObject;
            if (userObject != null)
            {
                Analysis analysis = userObject.Analysis as Analysis;
                if (analysis != null)
                {
                    MechanicalApplication scriptsApp = _extApi.Application as MechanicalApplication;
                    String value = _prop.Value.ToString();
                    if (scriptsApp != null)
                    {
                        JournalingScriptEngine jEnginePython = scriptsApp.ScriptByName("journaling") as JournalingScriptEngine;
                        if (!string.IsNullOrEmpty(value))
                        {
                            string command = GetSourceSystemDirectoryName(value);
                            System.Collections.Generic.Dictionary<string, object> input = new System.Collections.Generic.Dictionary<string, object>();
                            System.Collections.Generic.Dictionary<string, object> output = new System.Collections.Generic.Dictionary<string, object>();
                            output["DirectoryName"] = "";
                            if (jEnginePython != null)
                            {
                                jEnginePython.ExecuteCommand(command, input, output);

                                String solutionDirectory = output.ContainsKey("DirectoryName") ? output["DirectoryName"].ToString() : "";
                                // True when the script returned a non-empty directory name.
                                bool empty = !string.IsNullOrEmpty(solutionDirectory);
                                if (empty)
                                {
                                    // The file name is 'parts' plus the directory name plus
                                    // '.mapping'; for example a directory name of ABC gives
                                    // partsABC.mapping inside that MECH folder.
                                    string filename = "parts" + solutionDirectory + ".mapping";
                                    string path = Path.Combine(directory, filename);
                                    if (File.Exists(path))
                                    {
                                        using (StreamReader sr = new System.IO.StreamReader(path))
                                        {
                                            string line;
                                            while ((line = sr.ReadLine()) != null)
                                            {
                                                // Each line needs at least seven comma-separated
                                                // fields with numeric columns 1 to 6; a shorter or
                                                // non-numeric line throws out of the loop and
                                                // nothing is returned.
                                                string[] fields = line.Split(',');
                                                Idmapping elem = new Idmapping
                                                {
                                                    transferId = fields[0],
                                                    protoId = Convert.ToInt64(fields[1]),
                                                    refId = Convert.ToInt64(fields[2]),
                                                    partID = Convert.ToInt64(fields[3]),
                                                    elementIdsMin = Convert.ToInt64(fields[4]),
                                                    elementIdsMax = Convert.ToInt64(fields[5]),
                                                    elementIdsCount = Convert.ToInt64(fields[6])
                                                };
                                                _idmapping.Add(elem);
                                            }
                                            sr.Close();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return _idmapping;
        }

        /// <summary>
        /// Method for json file.
        /// </summary>
        /// <param name="load"><see cref="IUserObject"/></param>
        /// <param name="prop"><see cref="ISimProperty"/></param>
        /// <param name="val"><see cref="System.Object"/></param>
        /// <returns></returns>
        public string value2string(IUserObject load, ISimProperty prop, object val)
        {
            // Null shows as empty text. For a non-assembly geometry whose source name equals the
            // value, the raw value is shown; otherwise the value is treated as an assembly
            // internal name and mapped to its display name, or to empty text when it is unknown.
            if (val != null)
            {
                string value = val.ToString();
                Geometry geometry = _extApi.DataModel.Project.Model.Geometry;
                if (geometry != null && geometry.Type != "Model Assembly" && value == getSourceName(geometry))
                {
                    return value;
                }
                return getName(value);
            }
            return "";
        }

        /// <summary>
        /// To get the name of the choice.
        /// </summary>
        /// <param name="val"> choice value</param>
        /// <returns>name choice</returns>
        private String getName(string val)
        {
            // The assembly dictionary is rebuilt from the tree on each call.
            var dict = getFileAssemblyOptions();
            if (dict.ContainsKey(val))
            {
                return dict[val];
            }
            return "";
        }

        /// <summary>
        /// Validate to perform the analysis.
        /// </summary>
        /// <param name="load"><see cref="IUserObject"/></param>
        /// <param name="prop"><see cref="ISimProperty"/></param>
        /// <returns></returns>
        public bool isvalid(IUserObject load, ISimProperty prop)
        {
            // Check if a proper selection was made
            if (prop.Value == null)
            {
                // The checks run in order and stop at the first failure, so at most one of them
                // logs per call; for example, units are not compared when the result file is
                // missing.
                return false;
            }
            // Check if the selected source comes from an allowed solver
            if (!IsValidSystem())
            {
                return false;
            }

            // Check if the result file exists in the solution directory of the analysis
            // that we are referring to.
            if (!HasProperSolutionInput())
            {
                return false;
            }
            // Check if the unit systems are consistent
            if (!HasConsistentUnitSystem())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// validate solver.
        /// </summary>
        public bool IsValidSystem()
        {
            // An empty selection fails at once, before any analysis or script lookup.
            var value = _prop.ValueString;

            if (string.IsNullOrEmpty(value)) return false;

            // The text before the first '::' is taken as the cell id, so 'A::B' gives 'A' and a
            // value without '::' uses the whole text; Find yields null when no Analysis has that
            // CellId.
            var tokens = value.Split(new[] { "::" }, StringSplitOptions.None);
            string cellId = tokens[0];
            var _data = _extApi.DataModel.AnalysisList.ToList().Find(o =>
            {
                var analysis = o as Analysis;
                return analysis != null && analysis.CellId == cellId;
            });

            MechanicalApplication scriptsApp = _extApi.Application as MechanicalApplication;
            // Without the application or the journaling engine the solver cannot be queried, and
            // the method falls through to true.
            if (scriptsApp != null)
            {
                JournalingScriptEngine jEnginePython = scriptsApp.ScriptByName("journaling") as JournalingScriptEngine;
                if (jEnginePython != null)
                {
                    var pathSource = (_prop.Value).ToString();
                    if (!string.IsNullOrEmpty(pathSource))
                    {
                        //Get the solver name of the source system
                        var commandSolver = GetSourceSystemSolverName(pathSource);

                        var inputSolver = new System.Collections.Generic.Dictionary<string, object>();
                        var outputSolver = new System.Collections.Generic.Dictionary<string, object>();
                        outputSolver["solverName"] = "";
                        jEnginePython.ExecuteCommand(commandSolver, inputSolver, outputSolver);
                        // If the script leaves solverName unset or the key is gone, the result is
                        // empty text, which fails the allowed-names test.
                        var solverName = (outputSolver.ContainsKey("solverName") ? outputSolver["solverName"] : "").ToString();

                        // The comparison is exact and case-sensitive against the two names from
                        // GetAllowedSolverNames.
                        if (!GetAllowedSolverNames().Contains(solverName))
                        {
                            var message = LSDynaSolverExtension.ID_BadAnalysisImportedStresses + " :" + _entity.Caption;
                            var app = _extApi.Application as MechanicalApplication;
                            app.LogError(message);
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// method to validate entry
        /// </summary>
        /// <returns></returns>
        public bool HasProperSolutionInput()
        {
            /* Check if a proper selection was made */
            var value = _prop.ValueString;
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }
            // Check if the solution directory has results
            var filename = GetSolutionFileName();
            // GetSolutionFileName returns empty text when either the directory or the file is
            // missing, and File.Exists on empty text is false, so both cases log the
            // results-not-saved message. The call also refreshes the _solutionFileName cache.
            bool fileExists = File.Exists(filename);
            if (!fileExists)
            {
                WriteErrorMessage(LSDynaSolverExtension.ID_MelmedexResultsNotSaved + " :" + _entity.Caption);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Write error in logger.
        /// </summary>
        /// <param name="message"></param>
        protected void WriteErrorMessage(string message)
        {
            // Logging is skipped silently when the application is not a MechanicalApplication.
            var app = _extApi.Application as MechanicalApplication;
            if (app != null)
            {
                app.LogError(message);
            }
        }
        #endregion

        #region Internal Methods

        /// <summary>
        /// Return the system of directory
        /// </summary>
        /// <returns></returns>
        internal string GetSolutionDirectoryName()
        {
            // Get the project directory
            string projectDirectory = GetProjectDirectory();
            // Builds projectDirectory\directoryName\MECH from the source's DirectoryName given by
            // the script; for example project P and directory D give P\D\MECH. If
            // GetProjectDirectory returned empty text, the result is the relative path D\MECH.
            // Empty text comes back when any step fails.
            MechanicalApplication scriptsApp = _extApi.Application as MechanicalApplication;
            if (scriptsApp != null)
            {
                JournalingScriptEngine jEnginePython =
                    scriptsApp.ScriptByName("journaling") as JournalingScriptEngine;
                if (jEnginePython != null)
                {
                    var id = (_prop.Value).ToString();
                    if (!string.IsNullOrEmpty(id))
                    {
                        var commandDirectory = GetSourceSystemDirectoryName(id);
                        var input = new System.Collections.Generic.Dictionary<string, object>();
                        var output = new System.Collections.Generic.Dictionary<string, object>();
                        output["DirectoryName"] = "";
                        jEnginePython.ExecuteCommand(commandDirectory, input, output);
                        String directoryName =
                            output.ContainsKey("DirectoryName") ? output["DirectoryName"].ToString() : "";
                        bool empty = !string.IsNullOrEmpty(directoryName);
                        if (empty)
                        {
                            var path = Path.Combine(Path.Combine(projectDirectory, directoryName),
                                "MECH");
                            return path;
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Returns the name of the solution file.
        /// </summary>
        /// <returns></returns>
        internal string GetSolutionFileName()
        {
            string directory = GetSolutionDirectoryName();

            if (!string.IsNullOrEmpty(directory))
            {
                // Reading ResultFile needs the entity's controller to be an
                // ImportedStressController; for any other controller the cast gives null.
                string SOLVERRST = (_entity.Controller as ImportedStressController).ResultFile;
                var fileName = Path.Combine(directory, SOLVERRST);
                if (File.Exists(fileName))
                {
                    // The hit is cached for GetInternalSolutionFileName, and a miss clears the
                    // cache so that no earlier path is kept.
                    _solutionFileName = fileName;
                    return fileName;
                }
                else _solutionFileName = "";
            }
            return "";
        }

        /// <summary>
        /// Checks that the solver unit system of the analysis matches the units of the source.
        /// </summary>
        /// <returns></returns>
        protected virtual bool HasConsistentUnitSystem()
        {
            var directory = GetSolutionDirectoryName();
            // The solver units are read from the source's MECH folder as a DS_SOLV_ string and
            // compared with the analysis setting below; derived classes may override this check.
            var solverunits = AsciiExtensionClass.GetSolverUnits(directory);

            IMechanicalUserObject userObject = _entity as IMechanicalUserObject;
            if (userObject != null)
            {
                Analysis analysis = userObject.Analysis as Analysis;
                if (analysis != null)
                {
                    IDSEnvironmentAuto env = analysis.InternalObject;
                    if (env != null)
                    {
                        IDSAnalysisSettings settings = env.AnalysisSettings as IDSAnalysisSettings;
                        if (settings != null)
                        {
                            // Each setting value matches only the string with the same suffix; for
                            // example the NMM setting (6) passes only with DS_SOLV_NMM. Any other
                            // pairing logs ID_Inconsistent_UnitSystem and falls through to false.
                            int unit = settings.SelectedSolverUnitSystem;
                            if (unit == (int)SolverUnitSystem.BFT &&
                                solverunits == "DS_SOLV_BFT") return true;
                            if (unit == (int)SolverUnitSystem.CGS &&
                                solverunits == "DS_SOLV_CGS") return true;
                            if (unit == (int)SolverUnitSystem.NMM &&
                                solverunits == "DS_SOLV_NMM") return true;
                            if (unit == (int)SolverUnitSystem.BIN &&
                                solverunits == "DS_SOLV_BIN") return true;
                            if (unit == (int)SolverUnitSystem.MKS &&
                                solverunits == "DS_SOLV_MKS") return true;
                            if (unit == (int)SolverUnitSystem.UMKS &&
                                solverunits == "DS_SOLV_UMKS") return true;
                            WriteErrorMessage(LSDynaSolverExtension.ID_Inconsistent_UnitSystem);
                        }

                    }
                }
            }
            // Also false, with nothing logged, when the entity, analysis, environment or settings
            // are unavailable.
            return false;
        }

        /// <summary>
        /// Returns the internal solution file name.
        /// Should only be called if the solution file exists.
        /// The file should have been ckecked to exist previously.
        /// </summary>
        /// <returns></returns>
        internal string GetInternalSolutionFileName()
        {
            // Returns whatever the last GetSolutionFileName call left, so a stale or empty value
            // is possible if that call was not made first.
            return _solutionFileName;
        }

        /// <summary>
        /// Returns the list of valid solver names for this source.
        /// </summary>
        /// <returns></returns>
        protected List<string> GetAllowedSolverNames()
        {
            // A new list is made on each call and compared with the Solver value that the script
            // reports for the source.
            return new List<string> { "LSDYNA@LSDYNA", "RestartLSDYNA@LSDYNA" };
        }

        /// <summary>
        /// Returns the source name of the geometry.
        /// </summary>
        /// <param name="geometry"></param>
        /// <returns></returns>
        private string getSourceName(Geometry geometry)
        {
            if (geometry == null)
            {
                return "";
            }
            // Only the first part and its first child are inspected; any other bodies in the
            // geometry do not affect the name.
            var parts = (from o in geometry.Children.OfType<Part>() select o).ToList();
            if (parts.Any())
            {
                Part part = parts.First();
                if (part != null)
                {
                    var children = part.Children;
                    if (children.Any())
                    {
                        var dataModelObject = children.First();
                        // If the child's internal object does not provide properties, the cast
                        // gives null and the overload below returns empty text.
                        IMelvirenProvideProperties melvirenProp = dataModelObject.InternalObject as IMelvirenProvideProperties;
                        return getSourceName(melvirenProp);
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Return the source name of a component.
        /// </summary>
        /// <param name="melvirenProp"></param>
        /// <returns></returns>
        private static string getSourceName(IMelvirenProvideProperties melvirenProp)
        {
            // The property collection is indexed from 1, so i runs from 1 to Count inclusive.
            var melvirenDisplayInfo = melvirenProp as IWBPropertyBrowsing2;
            if (melvirenProp != null)
            {
                var p = melvirenProp.GetProperties();
                if (melvirenDisplayInfo != null)
                {
                    bool bdis = false;
                    for (uint i = 1; i <= p.Count; i++)
                    {
                        IMelvirenProperty Info = p[i];
                        // get_AllowDisplay overwrites bdis on every pass, so only properties the
                        // browser allows to be displayed count, and the first such one named
                        // 'Source' is returned.
                        melvirenDisplayInfo.get_AllowDisplay(Info, ref bdis);
                        if (bdis && Info.Name == "Source")
                        {
                            return Info.Value.ToString();
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Returns a dictionary of the different valid options found in the assembly "file".
        /// </summary>
        /// <returns></returns>
        private System.Collections.Generic.Dictionary<string, string> getFileAssemblyOptions()
        {
            System.Collections.Generic.Dictionary<string, string> dict = new System.Collections.Generic.Dictionary<string, string>();
            MechanicalDataModel data = _extApi.DataModel as MechanicalDataModel;
            if (data != null)
            {
                // Get the internal objects of the data model
                var obj = data.InternalObject;
                var dictionary = obj as System.Collections.Generic.Dictionary<string, object>;
                if (dictionary != null)
                {
                    // Indexing 'tree' throws KeyNotFoundException when the internal dictionary has
                    // no such entry.
                    IDSTreeRootAuto root = dictionary["tree"] as IDSTreeRootAuto;
                    if (root != null)
                    {
                        // Display names are requested for the same internal list, so position i of
                        // both lists describes the same source.
                        var listinternal = root.GetImportedSourceAssemblyInternalNames();
                        var listcollbstr = GetListString(listinternal);
                        var listdisplayed = GetListString(root.GetImportedSourceAssemblyDisplayNames(listinternal));
                        // On a count mismatch the pairs cannot be matched by position, and an
                        // empty dictionary is returned.
                        if (listcollbstr.Count == listdisplayed.Count)
                        {
                            for (int i = 0; i < listcollbstr.Count; i++)
                            {
                                // Assigning through the indexer means a repeated internal name
                                // keeps its last display name instead of throwing.
                                dict[listcollbstr[i]] = listdisplayed[i];
                            }
                        }
                    }
                }
            }
            return dict;
        }

        /// <summary>
        /// Convert MelvirenCoreObjects.IMelvirenBSTRColl
        /// </summary>
        /// <param name="coll"></param>
        /// <returns></returns>
        private List<string> GetListString(IMelvirenBSTRColl coll)
        {
            var lst = new List<string>();
            // The COM string collection is indexed from 1, hence the inclusive upper bound.
            for (UInt32 i = 1; i <= coll.Count; i++)
            {
                lst.Add(coll[i]);
            }
            return lst;
        }

        /// <summary>
        /// Escapes a value so that it can be placed inside a single-quoted script string.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeScriptString(string value)
        {
            if (string.IsNullOrEmpty(value)) return value;
            // Backslashes are doubled first, otherwise the backslashes added for quotes and line
            // breaks would be doubled again; for example a'b becomes a\'b and a line break becomes
            // the two characters \n. Null or empty input comes back unchanged, so the caller's
            // quoting then yields ''.
            return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        /// <summary>
        /// Builds a script that defines the shared helpers and then sets the global solverName to
        /// the source's Solver, or to '' when no source is found; the global's name must match the
        /// output key seeded in IsValidSystem.
        /// </summary>
        private string GetSourceSystemSolverName(string id)
        {
            string cmd = "";
            // GetSourceSystemString appends the helper definitions to cmd and returns the id
            // quoted for the script, so the helpers are defined before the final call uses them.
            string userId = GetSourceSystemString(id, ref cmd);
            cmd += "def getSourcesSolverByName(name):\n";
            cmd += "\tsource = getSourcesByModelName(name)\n";
            cmd += "\tif source :\n";
            cmd += "\t\treturn source.Solver\n";
            cmd += "\treturn ''\n";
            cmd += "global solverName\n";
            // The assignment ends without a newline and is the last statement of the script.
            cmd += "solverName =" +
              String.Format("getSourcesSolverByName({0})", userId);

            return cmd;
        }

        /// <summary>
        /// Same layout as the solver query but sets the global DirectoryName, which
        /// GetSolutionDirectoryName and CreateIdMapping read back under that output key.
        /// </summary>
        private string GetSourceSystemDirectoryName(string id)
        {
            string cmd = "";
            string userId = GetSourceSystemString(id, ref cmd);
            cmd += "def getSourcesDirectoryByName(name):\n";
            cmd += "\tsource = getSourcesByModelName(name)\n";
            cmd += "\tif source :\n";
            cmd += "\t\treturn source.DirectoryName\n";
            cmd += "\treturn ''\n";
            cmd += "global DirectoryName\n";
            cmd += "DirectoryName =" +
              String.Format("getSourcesDirectoryByName({0})", userId);

            return cmd;
        }

        private string GetSourceSystemString(string id, ref string cmd)
        {
            // Ids that contain 'Model' are looked up through 'Model' components and all others
            // through 'Solution' components; for example an id containing Model selects 'Model'.
            string strComponent = id.Contains("Model") ? "'Model'" : "'Solution'";
            cmd += "def getsystem(userid):\n";
            cmd += "\tsystems = GetAllSystems()\n";
            cmd += "\tsystems = filter(lambda system: 'SYS'  in system.Name, systems)\n";
            cmd += String.Format("\tmodels =map(lambda system: system.GetComponent({0}) , systems)\n", strComponent);
            cmd += "\tlist = filter(lambda model: model.UserId == userid, models)\n";
            cmd += "\tif not list :\n";
            cmd += "\t\treturn  None\n";
            cmd += "\telse :\n";
            cmd += "\t\tmodel = list[0]\n";
            cmd += "\t\treturn model\n";

            string userId = "'" + EscapeScriptString(id) + "'";
            // getModelByName returns, from the first system that has a component with the chosen
            // name, the component whose container Name equals name, or None.
            cmd += "def getModelByName(name):\n";
            cmd += "\tsystems = GetAllSystems()\n";
            cmd += "\tfor system in systems :\n";
            cmd += "\t\tcomps = system.Components\n";
            cmd += String.Format("\t\tlist = filter(lambda comp: comp.Name.Contains({0}), comps)\n", strComponent);
            cmd += "\t\tif list.Count > 0 :\n";
            cmd += String.Format("\t\t\tmodel = system.GetComponent({0})\n", strComponent);
            cmd += "\t\t\tif model.GetContainer().Name == name :\n";
            cmd += "\t\t\t\treturn model\n";
            cmd += "\treturn None\n";
            // getSourcesByModelName looks at the container's upstream sources in priority order. A
            // solution output provider returns its master component, a generated-mesh source
            // recurses on that container's name, and a setup source is the fallback. Only the
            // first entry of each source list is used.
            cmd += "def getSourcesByModelName(name):\n";
            cmd += "\tmodel = getModelByName(name)\n";
            cmd += "\tif model :\n";
            cmd += "\t\tcontainer = model.GetContainer()\n";
            cmd += "\t\tsources = GetSourcesForContainer(container)\n";
            cmd += "\t\ttype = 'SimulationSolutionOutputProvider'\n";
            cmd += "\t\ttype2 = 'SimulationModelGeneratedMesh'\n";
            cmd += "\t\ttype3 = 'SimulationSetup'\n";
            cmd += "\t\tif(sources.ContainsKey(type)) :\n";
            cmd += "\t\t\tsourceContainer = sources[type][0]\n";
            cmd += "\t\t\tsourceComponent = GetMasterComponentForContainer(sourceContainer)\n";
            cmd += "\t\t\treturn sourceComponent\n";
            cmd += "\t\telif (sources.ContainsKey(type2)) :\n";
            cmd += "\t\t\tsourceContainer = sources[type2][0]\n";
            cmd += "\t\t\tnewName = sourceContainer.Name\n";
            // The recursion follows chained mesh sources until a container exposes a solution
            // output or setup source, or exposes none.
            cmd += "\t\t\treturn getSourcesByModelName(newName)\n";
            cmd += "\t\tif(sources.ContainsKey(type3)) :\n";
            cmd += "\t\t\tsourceContainer = sources[type3][0]\n";
            cmd += "\t\t\tsourceComponent = GetMasterComponentForContainer(sourceContainer)\n";
            cmd += "\t\t\treturn sourceComponent\n";
            cmd += "\t\treturn None\n";
            cmd += "\treturn None\n";

            return userId;
        }

        /// <summary>
        /// Builds a script that reads Time and TimeOption from the static update options of the
        /// source system's Solution container and stores the result in the global dict, matching
        /// the 'dict' key seeded in onvalidate.
        /// </summary>
        private string GetSourceSystemTime(string id)
        {
            string cmd = "";
            string userId = GetSourceSystemString(id, ref cmd);
            cmd += "def getSourcesTimeByName(name):\n";
            cmd += "\tsource = getSourcesByModelName(name)\n";
            cmd += "\tif source :\n";
            cmd += "\t\tsystem = GetSystemForComponent(source)\n";
            cmd += "\t\tsolution = system.GetComponent('Solution')\n";
            cmd += "\t\toptions = (solution.GetContainer()).GetStaticUpdateOptionsForCdbTransfer('StaticUpdateOptionsForCdbTransfer')\n";

            cmd += "\t\timport System\n";
            // A .NET Dictionary<string, object> is built here because onvalidate casts the
            // returned object to exactly that type.
            cmd += "\t\tdict = System.Collections.Generic.Dictionary[System.String,object]()\n";
            cmd += "\t\tdict['Time']=options.Time\n";
            cmd += "\t\tdict['TimeOption']=options.TimeOption\n";
            cmd += "\t\treturn dict\n";
            // When no source is found, {} is returned instead, and the C# cast in onvalidate
            // rejects it.
            cmd += "\treturn {}\n";
            cmd += "global dict\n";
            cmd += "dict =" +
              String.Format("getSourcesTimeByName({0})", userId);

            return cmd;
        }

        private string GetProjectDirectory()
        {
            var source = (_entity as IMechanicalUserObject).Analysis.WorkingDir;
            // The working directory is cut at its last 'SYS', and the folder holding the text
            // before it is returned; for example C:\work\dp0\SYS\MECH gives C:\work\dp0. Without
            // 'SYS' the result is empty text.
            int first = source.LastIndexOf("SYS", StringComparison.InvariantCulture);
            if (first != -1)
            {
                string result = Path.GetDirectoryName(source.Substring(0, first));
                return result;
            }
            return "";
        }

        private string GetModelNameBySystemId(string userid)
        {
            string cmd = "";
            // The script sets the global name to the Model component name of the system whose Name
            // equals userid exactly, or to '' when there is no such system.
            cmd += "def getmodelName(userid):\n";
            cmd += "\tsystems = GetAllSystems()\n";
            cmd += "\tsystems = filter(lambda system: system.Name == userid, systems)\n";
            cmd += "\tif systems:\n";
            cmd += "\t\treturn systems[0].GetComponent('Model').Name\n";
            cmd += "\treturn ''\n";
            cmd += "global name\n";
            cmd += "name =" +
              String.Format("getmodelName('{0}')", EscapeScriptString(userid));

            return cmd;
        }

        private bool HasProperNumbering()
        {
            return true;
        }

        /// <summary>
        /// Return the list of ids
        /// </summary>
        /// <returns></returns>
        internal List<UInt32> GetBodiesIds()
        {
            // Collects the body ids of every prototype whose displayed 'Source' property equals
            // the selected value; the result is empty when none match.
            List<UInt32> ids = new List<UInt32>();
            var userObject = _entity as IMechanicalUserObject;
            if (userObject != null)
            {
                Analysis analysis = userObject.Analysis as Analysis;
                // Here the analysis and its InternalObject are used without null tests, so the
                // entity must have an Analysis.
                IDSEnvironmentAuto env = analysis.InternalObject;
                IDSModelAuto model = env.Parent as IDSModelAuto;
                if (model != null)
                {
                    IDSPrototypeGroupAuto protoGrp = model.PrototypeGroup as IDSPrototypeGroupAuto;
                    if (protoGrp != null)
                    {
                        IDSCollectionAuto prototypes = protoGrp.Prototypes as IDSCollectionAuto;
                        if (prototypes != null)
                        {
                            // The prototype collection is indexed from 1, hence the inclusive
                            // loop.
                            for (int i = 1; i <= prototypes.Count; i++)
                            {
                                var proto = prototypes[i] as IDSPrototypeAuto;
                                string source = getSourceName(proto as IMelvirenProvideProperties);
                                if (source == _prop.Value.ToString())
                                {
                                    // The wrapper is what resolves the prototype's BodyID, and it
                                    // needs the API cast to MechanicalExtensionAPI.
                                    PrototypeWrapper proto2 = new PrototypeWrapper(_extApi as MechanicalExtensionAPI, proto);

                                    UInt32 id = proto2.BodyID;
                                    ids.Add(id);
                                }
                            }
                        }
                    }
                }
            }
            return ids;
        }
        #endregion

    }
}
