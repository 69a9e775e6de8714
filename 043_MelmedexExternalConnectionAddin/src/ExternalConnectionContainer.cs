/*
 * Defines an external-connection data container, its configuration data object, and two helper
 * types: one runs a configured step, one reads a value from a text file. Before the base save, the
 * container passes its stored file paths through Addin.GetFilePathIfNotRooted. The data object
 * persists its Instruction list by reflecting over Instruction's public fields into key/value
 * dictionaries, and rebuilds the list from them on load. Instruction.Execute copies its settings
 * into static fields that the static OnInterrupt handler and checkForErrors read later, so these
 * run against whichever Execute call came last. Parameter finds a marker string in a file and
 * parses the token after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Persistence;
using Melmedex.Core.Locale;
using Melmedex.Utilities;

namespace Melmedex.ExternalConnectionAddin
{
    /// <summary>
    /// Container type for external connections; it only changes saving, and every other behaviour
    /// comes from DataObjectContainer.
    /// </summary>
    internal class ExternalConnectionContainer : Core.DataModel.DataObjects.DataObjectContainer
    {
        /// <summary>
        /// This constructor is for binding to an existing DataContainerReference.
        /// </summary>
        /// <param name="typeString"></param>
        public ExternalConnectionContainer(string typeString)
            : base(typeString)
        {
        }

        /// <summary>
        /// This constructor is for creating a new DataContainerReference.
        /// </summary>
        public ExternalConnectionContainer()
            : base()
        {
        }

		/// <summary>
		/// make all paths relative to the project directory
		/// </summary>
		/// <param name="projectStorage"></param>
		/// <param name="context"></param>
		public override void Save(IStorageObjectWriter projectStorage, PersistenceContext context)
		{
			// convert paths to project-directory-relative
			DataContainerReference container = this.ContainerReference;
			IDataContainer containerObject = context.Project.GetContainerObject(container, Addin.ContainerKey);
			string fileName = string.Empty;
			// The property rewrites below need the container write lock; the lock is released
			// before base.Save runs at the end of the method.
			using (context.CommandContext.ContainerWriteLock(container))
			{
				// First() throws if the container has no external-connection reference, so Save
				// requires at least one; only the first is rewritten, and its WorkingDirectory is
				// always stored as an empty string.
				DataReference dataRef = context.Project.GetDataReferencesByType(container, Constants.ExternalConnectionRefType).First();
				fileName = context.Project.GetProperty(dataRef, "ConfigFile") as string;
				context.Project.SetProperty(dataRef, "ConfigFile", Addin.GetFilePathIfNotRooted(fileName));
				context.Project.SetProperty(dataRef, "WorkingDirectory", "");
				// ExternalConnectionData command script paths and paramAdapter file paths
				foreach (DataReference dRef in context.Project.GetDataReferencesByType(container, "ParameterAdapter"))
				{
					// The "as string" cast gives null when the property is not a string, and that
					// null is passed on to GetFilePathIfNotRooted unchanged.
					fileName = context.Project.GetProperty(dRef, "FileName") as string;
					context.Project.SetProperty(dRef, "FileName", Addin.GetFilePathIfNotRooted(fileName));
				}
				// ExternalConnectionGuiOperations
				foreach (string operation in Addin.GuiOperations)
				{
					// Each operation name in Addin.GuiOperations must have a reference in the
					// container, or First() throws; scriptFile is always rewritten, while
					// stopScript, interruptScript and errorFile are rewritten only when
					// HasProperty reports them.
					DataReference extGui = context.Project.GetDataReferencesByType(container, operation).First();
					fileName = context.Project.GetProperty(extGui, "scriptFile") as string;
					context.Project.SetProperty(extGui, "scriptFile", Addin.GetFilePathIfNotRooted(fileName));
					if (context.Project.HasProperty(extGui, "stopScript"))
					{
						fileName = context.Project.GetProperty(extGui, "stopScript") as string;
						context.Project.SetProperty(extGui, "stopScript", Addin.GetFilePathIfNotRooted(fileName));
					}
					if (context.Project.HasProperty(extGui, "interruptScript"))
					{
						fileName = context.Project.GetProperty(extGui, "interruptScript") as string;
						context.Project.SetProperty(extGui, "interruptScript", Addin.GetFilePathIfNotRooted(fileName));
					}
					if (context.Project.HasProperty(extGui, "errorFile"))
					{
						fileName = context.Project.GetProperty(extGui, "errorFile") as string;
						context.Project.SetProperty(extGui, "errorFile", Addin.GetFilePathIfNotRooted(fileName));
					}
				}
			} // lock scope
			// save files fixed for project directory relative paths
			base.Save(projectStorage, context);

		} // end Save
	} // end ExternalConnectionContainer
	
    /// <summary>
    /// The entity name "ExternalConnectionProperties" also appears in the object path that
    /// Instruction.addContainerInformationToScript hands to the scripting engine.
    /// </summary>
    [DataEntity("ExternalConnectionProperties", Exposure = ExposureLevel.Detailed)]
    internal class ExternalConnectionDataObject : DataObject
    {
        [Spec(Label = "Configuration File", Usage = SpecUsage.ReadOnly)]
        public string ConfigFile;

        [Spec(Label = "Working Directory", Default="", Usage = SpecUsage.ReadOnly)]
        public string WorkingDirectory;

		[Spec(Label = "Error file", Usage = SpecUsage.ReadOnly, Exposure = ExposureLevel.Hidden)]
		public string ErrorFile;

		/// <summary>
		/// Solution status is kept as a one-element array; OnInterrupt writes "Interrupted" or
		/// "Aborted".
		/// </summary>
		[Spec(Label = "Solution Status", Options = new string[] {
		"NotStarted", "Started", "Interrupted", "Aborted", "Solved" },
		Usage = SpecUsage.ReadOnly, Exposure = ExposureLevel.Hidden)]
        public string[] SolutionStatus;

        [Spec(Label = "Show Edit Configuration", Usage=SpecUsage.ReadOnly, Exposure = ExposureLevel.Hidden)]
		public bool showEditConfiguration;

        /// <summary>
        /// Not a Spec field, so it is persisted only through AugmentPersistedData and
        /// ProcessAugmentedPersistedData below.
        /// </summary>
        public List<Instruction> InstructionList;

        public ExternalConnectionDataObject(string name, Core.DataModel.DataObjects.DataObjectContainer container)
                :base(name, container)
        {
            InstructionList = new List<Instruction>();
        }

        #region IDataModelObjectAugmentedPersistenceSupport overrides

        /// <summary>
        /// This method is invoked once for each data model object loaded from the project, for the purpose
        /// of allowing the object to augment its persisted representation to include private or non-specification-driven
        /// member/property data.  A complementary method 'ProcessAugmentedPersistedData' is invoked only when
        /// augmented persisted data has been saved previously by this object.  Objects are 'special' and
        /// should not usually override this method; exceptions include objects that must represent private internal state,
        /// or which represent data external to the project which needs to be persisted.
        /// </summary>
        /// <param name="dataPairs">A dictionary of key/value pairs to which this method should
        /// store any non-specification-driven data that the method or its complement should save.
        /// The keys should be made as unique as possible to avoid conflicts with other saved data.</param>
        /// <param name="context">The protected context, useful for querying methods such as GetResourceAssignment.</param>
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // save the parameter list info
            for( int k=0; k < InstructionList.Count; k++ )
            {
                // Each instruction becomes one dictionary keyed by field name, stored under
                // "Instruction" plus its index, e.g. "Instruction0", "Instruction1". GetFields()
                // returns only public fields, so Instruction's internal static fields are never
                // saved.
                Dictionary<string, object > _instInfo = new Dictionary<string,object >();
				foreach (var field in typeof(Instruction).GetFields())
				{
					object val = field.GetValue(InstructionList[k]);
					// Null fields are left out of the dictionary; on load they keep their default
					// values.
					if( val != null )
					{
						if( field.FieldType.IsEnum )
						{
							// Enums are stored by name, e.g. InstructionType.Update becomes
							// "Update"; Enum.Parse turns the name back into the value on load.
							val = Enum.GetName(field.FieldType, val);
						}
						if( isFieldPath(field.Name) )
						{
							// Only Script, ErrorFile, InterruptScript and StopScript are treated
							// as paths; ExePath and the other strings are stored exactly as they
							// are.
							val = Addin.GetFilePathIfNotRooted(val as string);
						}
						_instInfo.Add(field.Name, val);
					}
				}

                // add to the data pairs
                dataPairs.Add("Instruction" + k.ToString(), _instInfo);

            }
            // The base implementation runs after the instruction entries have been added to the
            // same dictionary.
            base.AugmentPersistedData(dataPairs, context);
        }

        /// <summary>
        /// This method is invoked when augmented information is loaded by this object and
        /// gives the object a chance to process the data which it saved while loaded.
        /// </summary>
        /// <param name="dataPairs">A read-only dictionary containing the key value pairs
        /// as saved in AugmentPersistedData().</param>
        /// <param name="context">The protected context, useful for querying methods such as GetResourceAssignment.</param>
        public override void ProcessAugmentedPersistedData(Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // find the list of Instruction objects
            foreach (var kvp in dataPairs)
            {
                // Any key starting with "Instruction" is treated as a saved instruction. Restored
                // instructions are appended to InstructionList, which starts empty from the
                // constructor.
                if (kvp.Key.StartsWith("Instruction"))
                {
                    // The value must be the Dictionary<string, object> written by
                    // AugmentPersistedData; any other type gives null and makes the foreach fail.
                    var _instDict = kvp.Value as Dictionary<string, object>;
                    var _instruct = new Instruction();
                    foreach (var instkvp in _instDict)
                    {
                        // Keys with no matching public field are ignored, so saved data with extra
                        // or renamed fields still loads.
                        var field = _instruct.GetType().GetField(instkvp.Key);
                        if (field != null)
                        {
                            if (!field.FieldType.IsEnum)
                            {
                                field.SetValue(_instruct, instkvp.Value);
                            }
                            else
                            {
                                // ToString() lets the stored enum name be parsed whatever object
                                // type carries it back.
                                field.SetValue(_instruct, Enum.Parse(field.FieldType, instkvp.Value.ToString()));
                            }
                        }
                    }
                    this.InstructionList.Add(_instruct);
                }
            }
            base.ProcessAugmentedPersistedData(dataPairs, context);
        }

        /// <summary>
        /// True only for the four instruction fields that hold file paths; null or empty names give
        /// false.
        /// </summary>
        private bool isFieldPath(string field)
        {
            if (field == null || field == "")
                return false;
            if( field == "Script" || field == "ErrorFile" || field == "InterruptScript" || field == "StopScript" )
            {
                return true;
            }
            return false;
        }
        #endregion
    }

    /// <summary>
    /// One configured step: it runs either an external executable (ExePath with Args) or a script
    /// file (Script), and then checks an error file when it ran a script.
    /// </summary>
    internal class Instruction
    {
        public string Name;

        public enum InstructionType { Init, Update, Global };
        public InstructionType Type;

        public string ExePath;

        public string Args;

        public string Script;

        public string ErrorFile;

        public string CheckOnError;

        public bool IncludeErrorString;

		public bool ExecuteOnInit;

        public string InterruptScript;

        public string StopScript;

        /// <summary>
        /// These statics are shared by Execute, the static OnInterrupt handler and checkForErrors.
        /// Each Execute overwrites them, and _dref and _container stay null until the first
        /// Execute.
        /// </summary>
        internal static DataContainerReference _container;
        internal static DataReference _dref;
        internal static string _stopScript;
        internal static string _interruptScript;
        internal static string _errorFile;
        internal static string _checkOnError;
        internal static bool _includeErrorString;

        /// <summary>
        /// When both ExePath and Script are set, ExePath wins and the script is not run. The error
        /// file is handed to StartProcessCommand for executables, while scripts go through
        /// checkForErrors here after they finish.
        /// </summary>
        public void Execute(IFullContext context, DataContainerReference container)
        {
            DataReference extCon;
            string workDir = "";
            _checkOnError = this.CheckOnError;
            _includeErrorString = this.IncludeErrorString;
            _stopScript = this.StopScript;
            _interruptScript = this.InterruptScript;
            _errorFile = this.ErrorFile;
            // create ext connection reference to show work dir in obj model
            using (context.ContainerReadLock(container))
            {
                // The read lock only covers looking up the reference; First() throws when the
                // container has none.
                extCon = context.Project.GetDataReferencesByType(container, Constants.ExternalConnectionRefType).First();
            }
            workDir = GetWorkingDirectoryQuery.InvokeAndWait(container);
            _container = container;
            _dref = extCon;
            // With a null prefix this defines the script variables container and
            // configurationObject before any user script runs.
            addContainerInformationToScript(Core.Scripting.ScriptingEngineFactory.GetScriptingEngine(), container.Name, null);
            if (string.IsNullOrEmpty(workDir))
            {
                // use the default working directory 
                string unique = Melmedex.ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, container);
                // The default directory is used only when the working-directory query returns null
                // or empty.
                workDir = context.Project.FileManager.GetActiveAddinDirectoryPath(unique, "Ext");
            }
            if (!string.IsNullOrEmpty(ExePath))
            {
                // A null Args is replaced by an empty string before the process is started.
                if (string.IsNullOrEmpty(Args))
                {
                    Args = "";
                }
                StartProcessCommand.InvokeAndWait(context, ExePath, Args, true, workDir, _errorFile);
            }
            else if (!string.IsNullOrEmpty(Script))
            {
                // Any earlier subscription of the interrupt handler is removed before it is added
                // again, so it runs once per cancellation.
                context.CommandCancellationStatusChanged -= new EventHandler<CommandCancellationStatusChangedEventArgs>(OnInterrupt);
                context.CommandCancellationStatusChanged += new EventHandler<CommandCancellationStatusChangedEventArgs>(OnInterrupt);
                Core.Scripting.IScriptingEngine eng = Core.Scripting.ScriptingEngineFactory.GetScriptingEngine();
                // Exposes the container reference to the script as a global named
                // ExternalConnectionSystemContainer.
                eng.DefineGlobal("ExternalConnectionSystemContainer", container);
                string tempPath = this.Script;
                // A rooted Script path is used as is. A relative one is tried first under workDir,
                // then against the current directory, and Execute throws when neither exists. For
                // example, "run.py" with workDir "C:\w" becomes "C:\w\run.py" when that file
                // exists.
                if (!System.IO.Path.IsPathRooted(tempPath))
                {
                    string combinedPath = System.IO.Path.Combine(workDir, tempPath);
                    if (System.IO.File.Exists(combinedPath))
                    {
                        tempPath = combinedPath;
                    }
                    else if (!System.IO.File.Exists(tempPath))
                    {
                        UserReadableFailureException e = new UserReadableFailureException("Failed to find scriptFile, " + this.Script);
                        throw e;
                    }
                }
                // The script runs with workDir as the process current directory when that
                // directory exists; the finally block restores the previous directory even if the
                // script throws.
                string cwd = System.IO.Directory.GetCurrentDirectory();
                if( System.IO.Directory.Exists(workDir) )
                {
                    System.IO.Directory.SetCurrentDirectory(workDir);
                }
                try
                {
                    eng.ExecuteFile(tempPath);
                }
                finally
                {
					System.IO.Directory.SetCurrentDirectory(cwd);
                }
                // Reached only when the script returned without throwing; by now the current
                // directory has been restored.
                checkForErrors(_errorFile, workDir);
            }
        }
        /// <summary>
        /// Handles the two cancellation states and ignores all others. Cancelled sets
        /// action='Interrupt', runs the interrupt script if one is set, then marks the status
        /// Interrupted. Aborting sets action='Stop', marks the status Aborted, then runs the stop
        /// script.
        /// </summary>
        internal static void OnInterrupt(object sender, CommandCancellationStatusChangedEventArgs e)
        {
            IFullContext context = e.Context;
            CommandCancellationStatus status = e.Status;
            Core.Scripting.IScriptingEngine scriptEngine = Core.Scripting.ScriptingEngineFactory.GetScriptingEngine();
            string interrupt = "";
            string stop = "";
            if (status == CommandCancellationStatus.Cancelled)
            {
                // an interrupt occurred
                interrupt = "action ='Interrupt'";
                scriptEngine.Execute(interrupt);
                System.Console.WriteLine("interrupt caught");
                if (!string.IsNullOrEmpty(_interruptScript))
                    scriptEngine.ExecuteFile(_interruptScript);
                // Comparing against (object)null makes this a reference check; it skips the status
                // update when no Execute has stored a reference yet.
                if (_dref != (object)null )
                {
                    using (context.ContainerWriteLock(_container))
                    {
                        // SolutionStatus is a string array, so the new state is written as a
                        // one-element array.
                        context.Project.SetProperty(_dref, "SolutionStatus", new string[] { "Interrupted" });
                    }
                }
            }
            else if (status == CommandCancellationStatus.Aborting)
            {
                stop = "action ='Stop'";
                scriptEngine.Execute(stop);
                if (_dref != (object)null )
                {
                    using (context.ContainerWriteLock(_container))
                    {
                        context.Project.SetProperty(_dref, "SolutionStatus", new string[] { "Aborted" });
                    }
                }
                System.Console.WriteLine("abort caught");
                scriptEngine.ExecuteFile(_stopScript);
            }
        }

        /// <summary>
        /// Builds two assignment statements and executes them in the engine. For example,
        /// containerName "Sys" gives container ='Sys' and configurationObject
        /// ='/Sys/ExternalConnectionProperties:' followed by
        /// Constants.ExternalConnectionReferenceName and a closing quote.
        /// </summary>
        internal static void addContainerInformationToScript(Core.Scripting.IScriptingEngine scriptEngine, string containerName, string prefix)
        {
            string containerBase = "container =";
            string refPath = "configurationObject =";
            if( prefix != null )
            {
                containerBase = prefix + containerBase;
                refPath = prefix + refPath;
            }
            string container = containerBase + "'" + containerName + "'";
            string dataRef;
            dataRef = "configurationObject ='/" + containerName + "/ExternalConnectionProperties:" + Constants.ExternalConnectionReferenceName + "'";
            scriptEngine.Execute(container);
            scriptEngine.Execute(dataRef);
        }
        /// <summary>
        /// A missing or empty errorFile, or an error file that does not exist, counts as success.
        /// When the file exists, what happens depends on CheckOnError from the last Execute: empty
        /// means failure, "file" throws the whole file content, and any other value is a marker to
        /// search for line by line.
        /// </summary>
        internal static void checkForErrors(string errorFile, string workDir)
        {
            string checkIgnore = _checkOnError;
            bool includeError = _includeErrorString;
            // check for the error file
            if (!string.IsNullOrEmpty(errorFile))
            {
                string path = errorFile;
                // A relative error file is resolved under workDir only if it exists there;
                // otherwise it is checked against the current directory.
                if (!System.IO.Path.IsPathRooted(errorFile))
                {
                    if (System.IO.File.Exists(System.IO.Path.Combine(workDir, errorFile)))
                    {
                        path = System.IO.Path.Combine(workDir, errorFile);
                    }
                }
                if (System.IO.File.Exists(path))
                // error file exists
                {
                    if (!string.IsNullOrEmpty(checkIgnore))
                    // error file exists, content should be checked for errors
                    {
                        using System.IO.StreamReader reader = new System.IO.StreamReader(path);
						string line;
						string errorMsg = "";
						// The special value "file" takes precedence over marker matching.
						if( checkIgnore == "file" )
						// punt with an error using the file content
						//  example: external tools #error file functionality
						{
							line = reader.ReadToEnd();
							throw new UserReadableFailureException(line);
						}
						else
						// collect the lines containing checkIgnore, with checkIgnore removed
						{
							// Each line containing the marker adds to the message, and only its
							// first occurrence is removed. For example, with marker "ERROR:" the
							// line "ERROR: bad mesh" adds " bad mesh" plus a newline.
							do
							{
								line = reader.ReadLine();
							if (line != null && !string.IsNullOrEmpty(line))
							{
								if (line.Contains(checkIgnore))
								{
									// When IncludeErrorString is set, the whole line is collected
									// with the marker kept.
									if (!includeError)
									{
										int temp = line.IndexOf(checkIgnore);
										errorMsg += line.Remove(temp, checkIgnore.Length) + "\n";
									}
									else
									{
										errorMsg += line + "\n";
									}
								}
							}
							} while (line != null);
						}
                        // An error file that contains no marker lines does not throw, so execution
                        // counts as successful.
                        if (!string.IsNullOrEmpty(errorMsg))
                        {
                            throw new UserReadableFailureException(errorMsg);
                        }
                    }
                    else
                    // error file exists, no error file content checking
                    {
						// don't trust that other executable's will clean up upon their own successful completion
						// ex. starccm is putting error.txt in the working directory now that we're using the addin workdir
                        // we have to assume an existing error file in the addin working directory is indicative of error
                        throw new UserReadableFailureException(string.Format("Execution failed because the error file, {0} still exists", errorFile));
                    }
                } // if error file exists
            } // if error file not empty
        } // end checkForErrors
    } // end Instruction

    /// <summary>
    /// Reads one value from a text file. It skips to StartLine, finds each occurrence of PreString,
    /// takes the token after it, chooses the occurrence at index SkipOccurances, and parses that
    /// token according to ValueType.
    /// </summary>
    internal class Parameter
    {
        public enum DataType { Double, Float, Long, Quantity};
        public enum ParameterType { Input, Output, None };

        private string _name;
        private string _file;
        private string _preString;
        private int _startLine;
        private int _precision;
        private int _skipOccurances;
        private ParameterType _paramType;
        private DataType _datatype;

        /// <summary>
        /// PreString stays null here, so GetValue finds no values and throws unless PreString is
        /// set afterwards.
        /// </summary>
        public Parameter(string name)
        {
            this._name = name;
            this._precision = 0;
            this._startLine = 0;
            this._skipOccurances = 0;
        }

        public Parameter(string name, string file, string preString, int startLine,
                            int precision, int skip)
        {
            this._name = name;
            this._file = file;
            this._preString = preString;
            this._startLine = startLine;
            this._precision = precision;
            this._skipOccurances = skip;
        }
        public Parameter(IFullContext context, DataReference paramAdapter)
        {
            string workDir = GetWorkingDirectoryQuery.InvokeAndWait(context, paramAdapter.Container);
            using (context.ContainerReadLock(paramAdapter.Container))
            {
                this._name = context.Project.GetProperty(paramAdapter, "DisplayText") as string;
                this._file = context.Project.GetProperty(paramAdapter, "FileName") as string;
                this._preString = context.Project.GetProperty(paramAdapter, "PreString") as string;
                // StartLine, Precision and SkipOccurrences default to 0 when the property is null;
                // present values must unbox as int.
                object startLine = context.Project.GetProperty(paramAdapter, "StartLine");
                if (startLine != null)
                {
                    this._startLine = (int)startLine;
                }
                else
                {
                    this._startLine = 0;
                }
                object precision = context.Project.GetProperty(paramAdapter, "Precision");
                if (precision != null)
                {
                    this._precision = (int)precision;
                }
                else
                {
                    this._precision = 0;
                }
                object skipOcc = context.Project.GetProperty(paramAdapter, "SkipOccurrences");
                if (skipOcc != null)
                {
                    this._skipOccurances = (int)skipOcc;
                }
                else
                {
                    this._skipOccurances = 0;
                }
                // The unboxing cast requires IsOutputParameter to hold a bool; a null value
                // throws.
                bool isOutput = (bool)context.Project.GetProperty(paramAdapter, "IsOutputParameter");
                if (isOutput)
                {
                    this._paramType = ParameterType.Output;
                }
                else
                {
                    this._paramType = ParameterType.Input;
                }
                DataType _type = (DataType)context.Project.GetProperty(paramAdapter, "ValueType");
                this._datatype = _type;
            }

        }
        public string Name
        {
            get { return this._name; }
        }

        public string FileName
        {
            get { return this._file; }
            set { this._file = value; }
        }

        public string PreString
        {
            get { return this._preString; }
            set { this._preString = value; }
        }

        public int StartLine
        {
            get { return this._startLine; }
            set { this._startLine = value; }
        }

        public int Precision
        {
            get { return this._precision; }
            set { this._precision = value; }
        }

        public int SkipOccurances
        {
            get { return this._skipOccurances; }
            set { this._skipOccurances = value; }
        }

        public DataType ValueType
        {
            get { return this._datatype; }
            set { this._datatype = value; }
        }

        public ParameterType Type
        {
            get { return this._paramType; }
            set { this._paramType = value; }
        }

        public object GetValue()
        {
            return GetValue(_file);
        }

        public object GetValue(string filename)
        {
            // A missing file throws FileNotFoundException here, before the try block that converts
            // other failures.
            if (!System.IO.File.Exists(filename))
            {
                throw new System.IO.FileNotFoundException("Failed to find the file: "+filename);
            }
            List<String> vals = new List<String>();
            object returnVal = null;
            // attempt to read the parameter value and punt if not possible
            try
            {
                string line;
                System.IO.StreamReader reader = new System.IO.StreamReader(filename);
                SetStartPosition(reader); // move to the requested start line
                // Lines are read only until there are enough values to index SkipOccurances; e.g.
                // SkipOccurances 1 stops once two values are collected.
                while ((line = reader.ReadLine()) != null)
                {
                    vals.AddRange(GetValues(line));
                    if (vals.Count >= this._skipOccurances + 1)
                    {
                        break;
                    }
                }
                reader.Close();
                // Too few values or a parse error lands in the catch and becomes a
                // UserReadableFailureException naming the parameter.
                string val = vals[this._skipOccurances];
                switch (this._datatype)
                {
                    case Parameter.DataType.Double:
                        // Invariant culture means the decimal separator is always '.', whatever
                        // the machine locale.
                        returnVal = double.Parse(val, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case Parameter.DataType.Float:
                        returnVal = float.Parse(val, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case Parameter.DataType.Long:
                        returnVal = long.Parse(val, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case Parameter.DataType.Quantity:
                        returnVal = Core.Units.Quantity.Parse(val);
                        break;
                }
            }
            catch
            {
                UserReadableFailureException e = new UserReadableFailureException(string.Format("Failed to find value for parameter, {0}", this._name));
                throw e;
            }
            return returnVal;
        }

        /// <summary>
        /// StartLine is 1-based: 0 or 1 start at the first line, and 3 skips two lines.
        /// </summary>
        private void SetStartPosition(System.IO.StreamReader reader)
        {
            if (this._startLine != 0)
            {
                for (int k = 1; k < this._startLine; k++)
                {
                    reader.ReadLine();
                }
            }
        }

        /// <summary>
        /// For PreString "x=" and the line "x= 1.5 x= 2.0", the first match yields "1.5" and the
        /// rest becomes " 1.5 x= 2.0". The second match yields "2.0", and the loop ends when no
        /// further "x=" is found. A null PreString yields no values.
        /// </summary>
        private List<String> GetValues(string line)
        {
            string workLine = line;
            List<String> vals = new List<String>();
            if (this._preString != null)
            {
                while (workLine.Length > this._preString.Length)
                {
                    int samplePt = workLine.IndexOf(this._preString);
                    if (samplePt < 0)
                    {
                        break;
                    }
                    string value = FindValueFromString(workLine.Substring(samplePt + this._preString.Length));
                    vals.Add(value);
                    workLine = workLine.Substring(samplePt + this._preString.Length);
                    if (vals.Count > this._skipOccurances + 1)
                    {
                        break;
                    }
                }
            }
            return vals;
        }

        /// <summary>
        /// Leading spaces are skipped and the token ends at the next space. For Quantity, inner
        /// spaces are kept until a space that follows ']', so " 2.5 [m] next" gives "2.5 [m]",
        /// while Double gives "2.5" for " 2.5 next".
        /// </summary>
        private string FindValueFromString(string input)
        {
            bool start = false;
            bool ignoreSpace = false;
            StringBuilder builder = new StringBuilder();
            for (int k = 0; k < input.Length; k++)
            {
                if (input[k] != ' ')
                {
                    start = true;
                    builder.Append(input[k]);
                }
                else
                {
                    if (start)
                    {
                        if (input[k - 1].Equals(']'))
                        {
                            ignoreSpace = true;
                        }
                        if (!this._datatype.Equals(DataType.Quantity) || ignoreSpace)
                        {
                            break;
                        }
                        builder.Append(input[k]);
                    }
                }
            }
            return builder.ToString();
        }
    }
}
