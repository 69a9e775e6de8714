/*
 * Builds a reduced-order model by running an external builder program, the binary returned by
 * RomBuilderUtilities.GetBinPath, with the "reduce" command. The constructors copy the parameter
 * set and parent meta model from the session context, and Init applies default construction
 * settings. Callers then set WorkingDirectory, LogFileName, SnapshotList and DesignSetList, change
 * settings through the setters or put_Setting, and call DefineFieldInfos before Run, because
 * RunRomBuilder reads all of these without checks. The projection strategy sets how many builds
 * run: one for the state vector, one per field component, or one per field. Run turns the combined
 * exit code into SolveStatus and takes a new TimeStamp from the context.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Melmedex.DesignXplorer.SessionManager;
using Melmedex.DesignXplorer.Utils;
using Melmedex.DesignXplorer.ParameterManager;
using Melviren.ComponentSystem;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.EvaluationManager;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Access to methods from ROM Builder EXE for mode decomposition.
    /// </summary>
    public class DXRomBuilderMetaModel : IDXMetaModel
    {
        /// <summary>
        /// Backing fields for the properties below. _fieldInfos stays null until DefineFieldInfos
        /// runs, and RunRomBuilder reads it under every projection strategy.
        /// </summary>
        private string _caption;
        private object _context;
        private RomBuilderModelDataObject.enumConstructionType _constructionType;
        private string _id;
        private string _logFileName;
        private double _maxRelativeError;
        private enumMetaModelNature _nature;
        private int _numMode;
        private IParameterSetItf _parameterSet;
        private IDXMetaModel _parent;
        private RomBuilderModelDataObject.enumProjectionStrategy _projectionStrategy;
        private string _outputDirectory;
        private string _workingDirectory;
        /// <summary>
        /// Snapshot archive paths. Each builder configuration receives them, and SaveArchive puts
        /// them in the command context under "DX_RBU_SkippedFiles".
        /// </summary>
        private List<string> _snapshotList;
        private IListCpp _designSetList;
        /// <summary>
        /// Both constructors set this to NotRun, and Run updates it after each build.
        /// </summary>
        private enumMMSolveStatus _solveStatus;
        private bool _storeSnapshots;
        /// <summary>
        /// Stays 0 after construction until Run assigns the context's next time stamp.
        /// </summary>
        private long _timeStamp;
        private bool _optimizeUpdateOrder;
        /// <summary>
        /// Built by DefineFieldInfos from enabled fields only, in the order they were given, which
        /// is the order of the per-field builds.
        /// </summary>
        private List<FieldInformation> _fieldInfos;

        /// <summary>
        /// Constructor used when instantiating new RomBuilder meta model.
        /// </summary>
        /// <param name="dxcontext">Session context.</param>
        public DXRomBuilderMetaModel(IDXContext dxcontext)
        {
            this.Context = dxcontext;
            this.Nature = enumMetaModelNature.MM_VIRTUAL_FROM_GENERATOR_ROMBUILDER;
            // Init applies the defaults: fixed accuracy, 0.01 max relative error, 5 modes and
            // mixte projection.
            this.Init(dxcontext);
            this.ParameterSet = dxcontext.ParameterSet;
            // The new model links itself to the context's active meta model in both directions. A
            // null ActiveMetaModel makes the next line throw NullReferenceException.
            this.Parent = dxcontext.ActiveMetaModel;
            // If the parent is itself a DXRomBuilderMetaModel, this assignment throws, because
            // this class's Child setter throws NotImplementedException.
            this.Parent.Child = this;
            // A new model gets a fresh GUID string, while the restore constructor takes the id
            // from its caller.
            this.ID = System.Guid.NewGuid().ToString();
            this.TimeStamp = 0;
            this.OutputDirectory = null;
            this._solveStatus = enumMMSolveStatus.MMStatus_NotRun;
        }

        /// <summary>
        /// Constructor used when restoring a RomBuilder meta model from a project.
        /// </summary>
        /// <param name="dxcontext">Session context.</param>
        /// <param name="mId">Id of the RomBuilder meta model.</param>
        public DXRomBuilderMetaModel(IDXContext dxcontext, string mId)
        {
            // Same steps as the first constructor except for the id. The settings restart at
            // Init's defaults, so any saved values take effect only through later setter or
            // put_Setting calls.
            this.Context = dxcontext;
            this.Nature = enumMetaModelNature.MM_VIRTUAL_FROM_GENERATOR_ROMBUILDER;
            this.Init(dxcontext);
            this.ParameterSet = dxcontext.ParameterSet;
            this.Parent = dxcontext.ActiveMetaModel;
            this.Parent.Child = this;
            this.ID = mId;
            this.TimeStamp = 0;
            this.OutputDirectory = null;
            this._solveStatus = enumMMSolveStatus.MMStatus_NotRun;
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public ICalculateDesignSetHelper CalculateDesignSetHelper
        {
            set
            {
                // Any assignment to this property throws NotImplementedException.
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public void CalculateDesignSets(object vntVal)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <returns>Always returns False.</returns>
        public bool CanPlot(enumChartType Type)
        {
            // Returns false for every chart type.
            return false;
        }

        /// <summary>
        /// Implemented. Always returns True.
        /// </summary>
        /// <returns>Always returns True.</returns>
        public bool CanRun()
        {
            // Returns true without checking directories, snapshots or field information, and Run
            // makes no such check either.
            return true;
        }

        /// <summary>
        /// Caption.
        /// </summary>
        public string Caption
        {
            get
            {
                return _caption;
            }
            set
            {
                _caption = value;
            }
        }

        /// <summary>
        /// Write only. Not implemented.
        /// </summary>
        public IDXMetaModel Child
        {
            set
            {
                // Any assignment throws, so this model cannot take a child meta model.
                throw new System.NotImplementedException();
            }
        }

        /// <summary>
        /// Read only. Null
        /// </summary>
        public Object Children
        {
            get
            {
                // Returns null whatever the state of the object.
                return null;
            }
        }

        /// <summary>
        /// Implemented. Set log file name to Null.
        /// </summary>
        public void Clean()
        {
            // Only the log path is cleared. Directories, snapshots, settings and SolveStatus keep
            // their values.
            this.LogFileName = null;
        }

        /// <summary>
        /// Session context object.
        /// </summary>
        public object Context
        {
            get
            {
                // Kept as object. Run casts it back to IDXContext, so a value of any other type
                // makes Run throw InvalidCastException.
                return _context;
            }
            set
            {
                _context = value;
            }
        }

        /// <summary>
        /// Construction type: fixed mode number versus fixed accuracy.
        /// </summary>
        public RomBuilderModelDataObject.enumConstructionType ConstructionType
        {
            get
            {
                // Chooses between a ConfFixAccuracy and a ConfFixNbMode configuration in
                // RunRomBuilder. Fixed accuracy also makes RunRomBuilder save and archive the
                // project for error estimation.
                return _constructionType;
            }
            set
            {
                _constructionType = value;
            }
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        public void DestroyData()
        {
            // Throws NotImplementedException on every call.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Implemented.
        /// </summary>
        public void Evaluate(IEvaluationObject pInVal)
        {
            // Only marks the evaluation as an ESTIMATION. No output values are written into pInVal
            // here.
            pInVal.ReturnType = enumEvaluatorReturnType.ESTIMATION;
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <param name="dir">Directory path.</param>
        /// <param name="fName">Filename.</param>
        /// <param name="fFormat">File format.</param>
        /// <param name="ver">Version.</param>
        public void Export(string dir, string fName, string fFormat, double ver)
        {
            // Throws NotImplementedException for any arguments.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Unique id.
        /// </summary>
        public string ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        /// <summary>
        /// Implemented. Sets the default construction settings.
        /// </summary>
        public void Init(object context)
        {
            // The cast throws InvalidCastException when the context is not an IDXContext, even
            // though none of the defaults below read it.
            IDXContext dxcontext = (IDXContext)context;

            //Init OOC object with default values
            this.ConstructionType = RomBuilderModelDataObject.enumConstructionType.eFIXED_ACCURACY;
            // Sent to the builder only under fixed accuracy, through SetConfFixAccuracy. For
            // example, 0.01 reaches the configuration unchanged.
            this.MaxRelativeError = 0.01;
            // Written into the configuration only when ConstructionType is eFIXED_MODE.
            this.NumMode = 5;
            this.ProjectionStrategy = RomBuilderModelDataObject.enumProjectionStrategy.eMIXTE_PROJECTION;
        }

        /// <summary>
        /// Path to log file.
        /// </summary>
        public string LogFileName
        {
            get
            {
                return _logFileName;
            }
            set
            {
                // RunRomBuilder deletes any file already at this path and then opens it in append
                // mode for each build, so a single Run collects the output of every build in one
                // log. The path must be set before Run, because a null path makes the StreamWriter
                // constructor throw ArgumentNullException.
                _logFileName = value;
            }
        }

        /// <summary>
        /// Max relative error tolerance. Only used in fixed accuracy construction. 
        /// </summary>
        public double MaxRelativeError
        {
            get
            {
                return _maxRelativeError;
            }
            set
            {
                // Not range-checked here. It is passed as is to SetConfFixAccuracy.
                _maxRelativeError = value;
            }
        }
        /// <summary>
        /// Nature of the meta model: design-point dependent or not.
        /// </summary>
        public enumMetaModelNature Nature
        {
            get
            {
                return _nature;
            }
            set
            {
                // Both constructors set this to MM_VIRTUAL_FROM_GENERATOR_ROMBUILDER.
                _nature = value;
            }
        }

        /// <summary>
        /// Number of modes. Only used in fixed mode number construction
        /// </summary>
        public int NumMode
        {
            get
            {
                return _numMode;
            }
            set
            {
                // No validation here. The value goes unchanged into SetConfFixNbMode.
                _numMode = value;
            }
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public void OnAddDesignSet(IDesignSet pDesignSet)
        {
            // Throws NotImplementedException on every call.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public void OnParameterSetChange(Object pUnk)
        {
            // Throws NotImplementedException on every call.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public void OnRemoveDesignSet(IDesignSet pDesignSet)
        {
            // Throws NotImplementedException on every call.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Parameters set.
        /// </summary>
        public IParameterSetItf ParameterSet
        {
            get
            {
                // Taken from the context at construction. RunRomBuilder reads it to build the
                // configuration parameters and, with the new snapshot format, to write the
                // design-of-experiments cache.
                return _parameterSet;
            }
            set
            {
                _parameterSet = value;
            }
        }

        /// <summary>
        /// Parent meta model.
        /// </summary>
        public IDXMetaModel Parent
        {
            get
            {
                // The context's active meta model at construction time, which also receives this
                // object as its Child.
                return _parent;
            }
            set
            {
                _parent = value;
            }
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public void PostMigrate()
        {
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public void Preview()
        {

        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <returns>Null.</returns>
        public object PreviewInit()
        {
            // Returns null on every call.
            return null;
        }

        /// <summary>
        /// Projection strategy: state vector, multi-field, or mixte
        /// </summary>
        public RomBuilderModelDataObject.enumProjectionStrategy ProjectionStrategy
        {
            get
            {
                // Picks which build branch RunRomBuilder takes. A value matching none of the three
                // branches leaves the exit code at -1.
                return _projectionStrategy;
            }
            set
            {
                _projectionStrategy = value;
            }
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public void Refresh(object vntVal)
        {
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public void RemoveChild(object Index0BasedOrId)
        {
            // Throws NotImplementedException for any index or id.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        public void Resume(object pUnk)
        {
            // Throws NotImplementedException on every call.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Run the meta model generation (solve). 
        /// </summary>
        /// <returns>Null. </returns>
        public IListCpp Run()
        {
            // Exit code 0 marks the solve Complete. Any other code, including -1 when no build
            // ran, resets it to NotRun.
            var exitcode = this.RunRomBuilder();
            if (exitcode == 0)
            {
                this.SolveStatus = enumMMSolveStatus.MMStatus_Complete;
            }
            else
            {
                this.SolveStatus = enumMMSolveStatus.MMStatus_NotRun;
            }
            // The time stamp advances whether or not the build succeeded.
            this.TimeStamp = ((IDXContext)this.Context).NextTimeStamp();

            // The result is reported only through SolveStatus and TimeStamp. The returned list is
            // always null.
            return null;
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <returns>Null.</returns>
        public object RunInit()
        {
            // Returns null on every call.
            return null;
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public void Save(object pUnk)
        {
            // Throws NotImplementedException for any argument.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Directory where ROM model will be saved.
        /// </summary>
        public string OutputDirectory
        {
            get
            {
                // Null after construction. It is passed to every configuration as the ROM output
                // location and can be set with put_Setting("ID_OutputDirectory").
                return _outputDirectory;
            }
            set
            {
                _outputDirectory = value;
            }
        }

        /// <summary>
        /// Generator sandbox directory.
        /// </summary>
        public string WorkingDirectory
        {
            get
            {
                // Must be set before Run, because every configuration path, the archive path and
                // the snapshot list path are combined with it. A null value makes Path.Combine
                // throw ArgumentNullException.
                return _workingDirectory;
            }
            set
            {
                _workingDirectory = value;
            }
        }

        /// <summary>
        /// List of snapshot archives to be used for ROM construction.
        /// </summary>
        public List<string> SnapshotList
        {
            get
            {
                // The same list is written into every configuration, whatever the projection
                // strategy.
                return _snapshotList;
            }
            set
            {
                _snapshotList = value;
            }
        }

        /// <summary>
        /// Design set list
        /// </summary>
        public IListCpp DesignSetList
        {
            get
            {
                // Read only when RomBuilderUtilities.UseNewSnapshotFormat is true, to write the
                // snapshot list file.
                return _designSetList;
            }
            set
            {
                _designSetList = value;
            }
        }

        /// <summary>
        /// Solve status
        /// </summary>
        public enumMMSolveStatus SolveStatus
        {
            get
            {
                // Set to NotRun by the constructors and changed only by Run or by direct
                // assignment.
                return _solveStatus;
            }
            set
            {
                _solveStatus = value;
            }
        }

        /// <summary>
        /// Flag to choose if snapshots should be output in SDOE temporary directories.
        /// </summary>
        public bool StoreSnapshots
        {
            get
            {
                // Passed into every configuration through SetConf.
                return _storeSnapshots;
            }
            set
            {
                _storeSnapshots = value;
            }
        }

        /// <summary>
        /// Run timestamp
        /// </summary>
        public long TimeStamp
        {
            get
            {
                // Zero until the first Run.
                return _timeStamp;
            }
            set
            {
                _timeStamp = value;
            }
        }

        /// <summary>
        /// Optimize update order
        /// </summary>
        public bool OptimizeUpdateOrder
        {
            get
            {
                // Readable and writable through get_Setting and put_Setting under the id
                // "ID_OptimizeUpdateOrder".
                return _optimizeUpdateOrder;
            }
            set
            {
                _optimizeUpdateOrder = value;
            }
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        public void get_Curve_Setting(int curveID, out IListCpp pStep, out IListCpp pVal)
        {
            // Throws NotImplementedException for any curve id.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        public void get_ParameterRelationshipCurves(string bsCurveID, out IListCpp pStep, out IListCpp pVal)
        {
            // Throws NotImplementedException for any curve id.
            throw new NotImplementedException();
        }

        /// <summary>
        /// The settings by name, through get_Setting and put_Setting.
        /// </summary>
        public DXMetaModelSettings Setting { get { return new DXMetaModelSettings(this); } }

        /// <summary>
        /// Gets the value of a setting.
        /// </summary>
        /// <param name="bsSetting">Setting id.</param>
        /// <returns>Value of the setting.</returns>
        public object get_Setting(string bsSetting)
        {
            // Ids are compared exactly and case-sensitively. ID_OutputDirectory and
            // ID_WorkingDirectory are accepted by put_Setting but not here, so reading them
            // throws.
            if (bsSetting == "ID_ConstructionType")
            {
                return this.ConstructionType;
            }
            else if (bsSetting == "ID_NumMode")
            {
                return this.NumMode;
            }
            else if (bsSetting == "ID_MaxRelativeError")
            {
                return this.MaxRelativeError;
            }
            else if (bsSetting == "ID_LogFileName")
            {
                return this.LogFileName;
            }
            else if (bsSetting == "ID_OptimizeUpdateOrder")
            {
                return this.OptimizeUpdateOrder;
            }
            else if (bsSetting == "ID_ProjectionStrategy")
            {
                return this.ProjectionStrategy;
            }
            else if (bsSetting == "ID_StoreSnapshots")
            {
                return this.StoreSnapshots;
            }
            else
            {
                // Any id not listed above throws NotImplementedException.
                throw new NotImplementedException();
            }
        }
        /// <summary>
        /// Not implemented
        /// </summary>
        public void put_Curve_Setting(int nbConvergenceCurves, IListCpp idxFeasibility)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Sets the value of a setting.
        /// </summary>
        /// <param name="bsSetting">Setting id.</param>
        /// <param name="pvntVal">Value of the setting.</param>
        public void put_Setting(string bsSetting, Object pvntVal)
        {
            // Each value is unboxed with a plain cast, so its boxed type must match exactly. A
            // boxed long 5 for ID_NumMode throws InvalidCastException, and so does an int 1 for
            // ID_MaxRelativeError, while a double 0.01 works.
            if (bsSetting == "ID_ConstructionType")
            {
                this.ConstructionType = ((RomBuilderModelDataObject.enumConstructionType)pvntVal);
                return;
            }
            else if (bsSetting == "ID_NumMode")
            {
                this.NumMode = ((int)pvntVal);
                return;
            }
            else if (bsSetting == "ID_MaxRelativeError")
            {
                this.MaxRelativeError = ((double)pvntVal);
                return;
            }
            else if (bsSetting == "ID_OptimizeUpdateOrder")
            {
                this.OptimizeUpdateOrder = ((bool)pvntVal);
                return;
            }
            else if (bsSetting == "ID_ProjectionStrategy")
            {
                this.ProjectionStrategy = ((RomBuilderModelDataObject.enumProjectionStrategy)pvntVal);
                return;
            }
            else if (bsSetting == "ID_StoreSnapshots")
            {
                this.StoreSnapshots = ((bool)pvntVal);
                return;
            }
            else if (bsSetting == "ID_OutputDirectory")
            {
                this.OutputDirectory = ((string)pvntVal);
                return;
            }
            else if (bsSetting == "ID_WorkingDirectory")
            {
                this.WorkingDirectory = ((string)pvntVal);
                return;
            }
            else if (bsSetting == "ID_LogFileName")
            {
                this.LogFileName = ((string)pvntVal);
                return;
            }
            else
            {
                // Unknown ids throw NotImplementedException instead of being ignored.
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Not implemented. Mandatory to not have exception on design set activation.
        /// </summary>
        /// <param name="vntVal">Design set id.</param>
        /// <returns>Always returns True.</returns>
        public bool BasedOnSameDataTransfer(object vntVal)
        {
            // Returns true for any design set id.
            return true;
        }

        /// <summary>
        /// Keeps the field information of the enabled fields.
        /// </summary>
        /// <param name="sfFields">Selectable fields.</param>
        public void DefineFieldInfos(Collection<SelectableFieldDataObject> sfFields)
        {
            // Each call replaces the previous list. If no field is enabled, the multi-field and
            // mixte branches run zero builds, return 0, and Run marks the solve Complete.
            _fieldInfos = new List<FieldInformation>();
            foreach (var sfField in sfFields)
            {
                if (sfField.Enabled == true)
                {
                    _fieldInfos.Add(sfField.FieldInfo);
                }
            }
        }

        /// <summary>
        /// Saves the project and archives it to the given destination, skipping the snapshot files.
        /// </summary>
        /// <param name="destination">Path of the archive.</param>
        public void SaveArchive(string destination)
        {
            // Throws InvalidCastException when the current command context is not an IFullContext.
            IFullContext context = (IFullContext)Melmedex.Core.Commands.CurrentContext.AsCommandContext;
            // The project is saved before it is archived, so the archive holds the current state.
            Melmedex.Core.Persistence.Commands.SaveCommand.InvokeAndWait(context, null, true);
            // The snapshot list is placed in the context data only for the length of the archive
            // call. The assignment after the archive replaces it with an empty list.
            context.AddData("DX_RBU_SkippedFiles", this.SnapshotList);
            // Any earlier archive at the same path is removed first.
            if (File.Exists(destination))
            {
                File.Delete(destination);
            }
            Melmedex.Core.Persistence.Commands.ArchiveCommand.InvokeAndWait(context, destination, false, false, false, false);
            // Reset the skipped files list to avoid any subsequent creation of ROM Builder resource (ex: after a design point update)
            context.AddData("DX_RBU_SkippedFiles", new List<string>());
        }

        #region Private methods

        /// <summary>
        /// Writes the construction configuration files and runs the ROM builder.
        /// </summary>
        /// <returns>Exit code of the construction.</returns>
        protected int RunRomBuilder()
        {
            // prepare configuration file for construction
            var parameters = RomBuilderUtilities.GetConfParam(this.ParameterSet);
            // The same binary runs every build in this call.
            var binPath = RomBuilderUtilities.GetBinPath();
            // The archive lives in the working directory. It is created and referenced only when
            // ConstructionType is fixed accuracy.
            var archivePath = Path.Combine(this.WorkingDirectory, RomBuilderUtilities.GetArchiveFileName());
            // Fixed-mode construction never calls SaveArchive, so the project is saved and
            // archived only for fixed accuracy.
            if (this.ConstructionType == RomBuilderModelDataObject.enumConstructionType.eFIXED_ACCURACY)
            {
                // creates an archive with solution for error estimate during adaptative construction
                this.SaveArchive(archivePath);
            }
            // Stays null under the old snapshot format and is then passed as null to every SetConf
            // call.
            string snapshotListFilePath = null;
            // Under the new format, the design set list and parameter set are written to a
            // snapshot list file, and every configuration refers to that file.
            if (RomBuilderUtilities.UseNewSnapshotFormat == true)
            {
                snapshotListFilePath = Path.Combine(this.WorkingDirectory, RomBuilderUtilities.GetSnapshotListFileName());
                RomBuilderUtilities.WriteDOEToCache(this.ParameterSet, this.DesignSetList, snapshotListFilePath);
            }
            // construct the ROM
            int exitCode = -1;
            // Clears the previous log so that the appending writers below start from an empty
            // file.
            if (File.Exists(this.LogFileName))
            {
                File.Delete(this.LogFileName);
            }
            // State-vector projection writes one configuration file, "StateVector_rombuilder" plus
            // the configured extension, and runs one build, with a normalization group derived
            // from all enabled fields together.
            if (this.ProjectionStrategy == RomBuilderModelDataObject.enumProjectionStrategy.eSTATE_VECTOR_PROJECTION)
            {
                var confPath = Path.Combine(this.WorkingDirectory, "StateVector_rombuilder." + RomBuilderUtilities.GetConfFileExtension());
                var nGroup = RomBuilderUtilities.GetConfNormalizationGroup(_fieldInfos);
                if (this.ConstructionType == RomBuilderModelDataObject.enumConstructionType.eFIXED_ACCURACY)
                {
                    RomBuilderUtilities.ConfFixAccuracy conf = new RomBuilderUtilities.ConfFixAccuracy();
                    RomBuilderUtilities.SetConf(conf, parameters, this.SnapshotList, "StateVector", this.OutputDirectory, snapshotListFilePath, nGroup, this.StoreSnapshots);
                    RomBuilderUtilities.SetConfFixAccuracy(conf, archivePath, this.MaxRelativeError);
                    RomBuilderUtilities.WriteJsonFileFixAccuracy(conf, confPath);
                }
                else if (this.ConstructionType == RomBuilderModelDataObject.enumConstructionType.eFIXED_MODE)
                {
                    RomBuilderUtilities.ConfFixNbMode conf = new RomBuilderUtilities.ConfFixNbMode();
                    RomBuilderUtilities.SetConf(conf, parameters, this.SnapshotList, "StateVector", this.OutputDirectory, snapshotListFilePath, nGroup, this.StoreSnapshots);
                    RomBuilderUtilities.SetConfFixNbMode(conf, this.NumMode);
                    RomBuilderUtilities.WriteJsonFileFixMode(conf, confPath);
                }
                // Append mode keeps any earlier content of the log file.
                using (StreamWriter sw = new StreamWriter(this.LogFileName, true))
                {
                    // The exit code of this single build becomes the result.
                    exitCode = RomBuilderUtilities.LocalExecution(binPath, "reduce", confPath, this.WorkingDirectory, null, sw);
                }
            }
            else
            {
                // Multi-field projection runs one build per component name of each enabled field,
                // with a configuration file named after the component and a normalization group
                // derived from that component name.
                if (this.ProjectionStrategy == RomBuilderModelDataObject.enumProjectionStrategy.eMULTI_FIELD_PROJECTION)
                {
                    // Starting at 0 means an empty field list counts as success.
                    exitCode = 0;
                    foreach (var fInfo in _fieldInfos)
                    {
                        foreach (var componentName in fInfo._componentNames)
                        {
                            var confPath = Path.Combine(this.WorkingDirectory, componentName + "." + RomBuilderUtilities.GetConfFileExtension());
                            var nGroup = RomBuilderUtilities.GetConfNormalizationGroup(componentName);
                            if (this.ConstructionType == RomBuilderModelDataObject.enumConstructionType.eFIXED_ACCURACY)
                            {
                                RomBuilderUtilities.ConfFixAccuracy conf = new RomBuilderUtilities.ConfFixAccuracy();
                                RomBuilderUtilities.SetConf(conf, parameters, this.SnapshotList, componentName, this.OutputDirectory, snapshotListFilePath, nGroup, this.StoreSnapshots);
                                RomBuilderUtilities.SetConfFixAccuracy(conf, archivePath, this.MaxRelativeError);
                                RomBuilderUtilities.WriteJsonFileFixAccuracy(conf, confPath);
                            }
                            else if (this.ConstructionType == RomBuilderModelDataObject.enumConstructionType.eFIXED_MODE)
                            {
                                RomBuilderUtilities.ConfFixNbMode conf = new RomBuilderUtilities.ConfFixNbMode();
                                RomBuilderUtilities.SetConf(conf, parameters, this.SnapshotList, componentName, this.OutputDirectory, snapshotListFilePath, nGroup, this.StoreSnapshots);
                                RomBuilderUtilities.SetConfFixNbMode(conf, this.NumMode);
                                RomBuilderUtilities.WriteJsonFileFixMode(conf, confPath);
                            }

                            int tempCode = -1;
                            using (StreamWriter sw = new StreamWriter(this.LogFileName, true))
                            {
                                tempCode = RomBuilderUtilities.LocalExecution(binPath, "reduce", confPath, this.WorkingDirectory, null, sw);
                            }

                            // A non-zero code overwrites the result, and a later success does not
                            // reset it. The remaining builds still run, so codes 0, 3, 0, 2 end
                            // with 2.
                            if (tempCode != 0)
                            {
                                exitCode = tempCode;
                            }
                        }
                    }
                }
                else if (this.ProjectionStrategy == RomBuilderModelDataObject.enumProjectionStrategy.eMIXTE_PROJECTION)
                {
                    // Mixte projection runs one build per enabled field, with a configuration file
                    // named after the field and a normalization group computed from a one-element
                    // list holding that field.
                    exitCode = 0;
                    foreach (var fInfo in _fieldInfos)
                    {
                        var confPath = Path.Combine(this.WorkingDirectory, fInfo.GetFieldName() + "." + RomBuilderUtilities.GetConfFileExtension());
                        var nGroup = RomBuilderUtilities.GetConfNormalizationGroup(new List<FieldInformation> { fInfo });

                        if (this.ConstructionType == RomBuilderModelDataObject.enumConstructionType.eFIXED_ACCURACY)
                        {
                            RomBuilderUtilities.ConfFixAccuracy conf = new RomBuilderUtilities.ConfFixAccuracy();
                            RomBuilderUtilities.SetConf(conf, parameters, this.SnapshotList, fInfo.GetFieldName(), this.OutputDirectory, snapshotListFilePath, nGroup, this.StoreSnapshots);
                            RomBuilderUtilities.SetConfFixAccuracy(conf, archivePath, this.MaxRelativeError);
                            RomBuilderUtilities.WriteJsonFileFixAccuracy(conf, confPath);
                        }
                        else if (this.ConstructionType == RomBuilderModelDataObject.enumConstructionType.eFIXED_MODE)
                        {
                            RomBuilderUtilities.ConfFixNbMode conf = new RomBuilderUtilities.ConfFixNbMode();
                            RomBuilderUtilities.SetConf(conf, parameters, this.SnapshotList, fInfo.GetFieldName(), this.OutputDirectory, snapshotListFilePath, nGroup, this.StoreSnapshots);
                            RomBuilderUtilities.SetConfFixNbMode(conf, this.NumMode);
                            RomBuilderUtilities.WriteJsonFileFixMode(conf, confPath);
                        }

                        int tempCode = -1;
                        using (StreamWriter sw = new StreamWriter(this.LogFileName, true))
                        {
                            tempCode = RomBuilderUtilities.LocalExecution(binPath, "reduce", confPath, this.WorkingDirectory, null, sw);
                        }

                        // Same rule as the multi-field branch: the last non-zero code wins, and
                        // every field is still built.
                        if (tempCode != 0)
                        {
                            exitCode = tempCode;
                        }
                    }
                }
            }

            // Stays -1 only when ProjectionStrategy matched none of the three branches.
            return exitCode;
        }

        #endregion

    }
}
