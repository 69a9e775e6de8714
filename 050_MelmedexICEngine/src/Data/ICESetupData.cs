/*
 * ICESetupData is the stored setup state of an IC engine system: keygrid crank-angle selections
 * with per-angle mesh data, two sets of solver settings (the plain fields and the ones suffixed
 * Forte), and the paths of user journal files. The class attributes register three named commands
 * for retrieving data and for acquiring and releasing data connections, plus a handler that
 * decides which members are shown. Each journal path property sends a non-empty value through
 * CopyAndRegisterICEFile, which copies an existing file into the system's addin directory and
 * stores a project-relative path in its place. The constructor creates only Guids, Connections and
 * SelectedCrankAngles; every other collection stays null until assigned.
 */
using System;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Units;
using Melmedex.ICEngine.Commands.DataTransfer;
using System.IO;
using Melmedex.Utilities;  


namespace Melmedex.ICEngine.Data
{
    /// <summary>
    /// The DataEntity name matches ICESetupDataType, and MemberApplicabilityHandler points to
    /// ICESetupDataApplicabilityHandler.GetApplicableMembers, which filters the visible members by
    /// solver type, simulation type and mesh state.
    /// </summary>
    [DataEntity("ICESetupData", Exposure = ExposureLevel.Public, 
        MemberApplicabilityHandler = typeof(Melmedex.ICEngine.Data.ICESetupDataApplicabilityHandler))]
    [DataEntityMethod("RetrieveData", typeof(Melmedex.ICEngine.Commands.DataTransfer.RetrieveICESetupDataCommand))]
    [DataEntityMethod("AcquireDataConnection", typeof(Melmedex.ICEngine.Commands.DataTransfer.AcquireICESetupDataConnectionCommand))]
    [DataEntityMethod("ReleaseDataConnection", typeof(Melmedex.ICEngine.Commands.DataTransfer.ReleaseICESetupDataConnectionCommand))]
    public class ICESetupData : DataObject
    {

        /// <summary>
        /// Internal copy of the entity type name given in the DataEntity attribute, so both must be
        /// changed together.
        /// </summary>
        internal const string ICESetupDataType = "ICESetupData";
        #region Fields

        /// <summary>
        /// OutputOnly string whose only value here is its default text; the applicability handler
        /// shows it together with ICResetMeshOnFailure, and only when the keygrid option is Yes.
        /// </summary>
        [Spec( Label = "Crank Angles", Default = "Select KeyGrid Angles", Usage = SpecUsage.OutputOnly, Group = "KeyGrid")]
        public string CrankAngleSelector;
        /// <summary>
        /// The applicability handler lists this member in the Forte branch and in the non-Forte
        /// branch when the mesh is NotUpToDate; SolverSettingEditorForte is named in neither.
        /// </summary>
        [Spec(Label = "Solver Settings", Default = "Edit Solver Settings", Usage = SpecUsage.OutputOnly, Group = "Solver Settings")]
        public string SolverSettingEditor;
        [Spec(Label = "Solver Settings Forte", Default = "Edit Solver Settings", Usage = SpecUsage.OutputOnly, Group = "Solver Settings")]
        public string SolverSettingEditorForte;
        /// <summary>
        /// This field and most of those below are Generated, NotExposed and not parameterizable, so
        /// they hold state kept by code rather than values edited in the property view.
        /// </summary>
        [Spec(Label = "Set Solver Properties", Group = "Solver Settings", Usage = SpecUsage.Generated,Exposure=ExposureLevel.NotExposed, IsParameterizable = false)]
        public List<double> SetSolverProperies;
        [Spec(Label = "Boundary Condition Values", Group = "Solver Settings", Usage = SpecUsage.Generated, Exposure=ExposureLevel.NotExposed, IsParameterizable = false)]
        public Dictionary<string, string> BoundaryConditions;
        [Spec(Label = "Monitor Settings", Group = "Solver Settings", Usage = SpecUsage.Generated,Exposure=ExposureLevel.NotExposed, IsParameterizable = false)]
        public Dictionary<string, string> MonitorSettings;
        [Spec(Label = "Patch Settings", Group = "Solver Settings", Usage = SpecUsage.Generated,Exposure = ExposureLevel.NotExposed, IsParameterizable = false)]
        public List<string> PatchSettings;
        [Spec(Label = "Species Model", Default = "", Group = "Solver Settings", Usage = SpecUsage.Generated,Exposure=ExposureLevel.NotExposed, IsParameterizable = false)]
        public Dictionary<string, string> SpeciesModelSettings;
        [Spec(Label = "Species fraction data", Group = "Solver Settings", Usage = SpecUsage.Generated, Exposure=ExposureLevel.NotExposed, IsParameterizable = false)]
        public Dictionary<string, string> SpciesData;
        [Spec(Label = "Post Plane Images", Group = "Solver Settings", Usage = SpecUsage.Generated,Exposure=ExposureLevel.NotExposed, IsParameterizable = false)]
        public Dictionary<string, string> PostPlaneImages;
        [Spec(Label = "Injections", Group = "Solver Settings", Usage = SpecUsage.Generated,Exposure=ExposureLevel.NotExposed, IsParameterizable = false)]
        public Dictionary<string, string> Injections;
        [Spec(Label = "Sparks", Group = "Solver Settings", Usage = SpecUsage.Generated,Exposure=ExposureLevel.NotExposed, IsParameterizable = false)]
        public Dictionary<string, string> Sparks;
        [Spec(Label = "Basic Settings", Group = "Solver Settings", Usage = SpecUsage.Generated,Exposure= ExposureLevel.NotExposed, IsParameterizable = false)]
        public Dictionary<string, string> BasicSettings;
        [Spec(Label = "Initialization Settings", Group = "Solver Settings", Usage = SpecUsage.Generated,Exposure=ExposureLevel.NotExposed, IsParameterizable = false)]
        public Dictionary<string, string> InitSettings;
        [Spec(Label = "Additional Quanities", Group = "Solver Settings", Usage = SpecUsage.Generated,Exposure=ExposureLevel.NotExposed, IsParameterizable = false)]
        public Dictionary<string, string> AdditionalQuanities;
        /// <summary>
        /// Starts false by its spec default.
        /// </summary>
        [Spec(Label = "BC Save Flag", Default = false, Group = "Solver Settings", Usage = SpecUsage.Generated, Exposure=ExposureLevel.NotExposed, IsParameterizable = false)]
        public bool BCSaveFlag;
        [Spec(Label = "Profile Names", Group = "Solver Settings", Usage = SpecUsage.Generated, Exposure=ExposureLevel.NotExposed, IsParameterizable = false)]
        public List<string> Profiles;
        [Spec(Label = "Transient Table Paths", Group = "Solver Settings", Usage = SpecUsage.Generated, Exposure=ExposureLevel.NotExposed, IsParameterizable = false)]
        public List<string> TransientTableFileNames;
        [Spec(Label = "Profile File Paths", Group = "Solver Settings", Usage = SpecUsage.Generated, Exposure=ExposureLevel.NotExposed, IsParameterizable = false)]
        public List<string> ProfileFileNames;
        /// <summary>
        /// Maps each name to its list of numeric samples, unlike the other settings, which map
        /// strings to strings.
        /// </summary>
        [Spec(Label = "Profile data", Group = "Solver Settings", Usage = SpecUsage.Generated, Exposure = ExposureLevel.NotExposed, IsParameterizable = false)]
        public Dictionary<string, List<double>> ProfileData;
        [Spec(Label = "Solution Control", Group = "Solver Settings", Usage = SpecUsage.Generated, Exposure=ExposureLevel.NotExposed, IsParameterizable = false)]
        public Dictionary<string, string> SolutionControl;
        /// <summary>
        /// Both change flags default to false.
        /// </summary>
        [Spec(Label = "Flag Timestep Changed", Default = false, Group = "Solver Settings", Usage = SpecUsage.Generated, Exposure=ExposureLevel.NotExposed, IsParameterizable = false)]
        public bool FlagTimestepChanged;
        [Spec(Label = "Equation event Changed", Default = false, Group = "Solver Settings", Usage = SpecUsage.Generated,Exposure=ExposureLevel.NotExposed, IsParameterizable = false)]
        public bool FlagEqnChanged;
        [Spec(Label = "Time step events", Group = "Solver Settings", Usage = SpecUsage.Generated, Exposure=ExposureLevel.NotExposed, IsParameterizable = false)]
        public Dictionary<string, List<double>> TimeStepEvents;
        [Spec(Label = "Iso  Surface List", Group = "Solver Settings", Usage = SpecUsage.Generated, Exposure=ExposureLevel.NotExposed, IsParameterizable = false)]
        public Dictionary<string, string> IsoSurfaces;
        /// <summary>
        /// Created empty in the constructor; the handler reads it from the data dictionary and
        /// looks up each angle as a key in CAMeshStatus, so the keys of the CA dictionaries below
        /// are these crank-angle values and must match them exactly as doubles.
        /// </summary>
        [Spec(Label = "Selected Crank Angles", Group = "Crank Angles", IsParameterizable = false, Usage = SpecUsage.Generated,Exposure=ExposureLevel.NotExposed)]
        public List<double> SelectedCrankAngles;
        [Spec(Label = "Unused Crank Angles", Group = "Crank Angles", IsParameterizable = false, Usage = SpecUsage.Generated,Exposure=ExposureLevel.NotExposed)]
        public List<double> UnUsedCrankAngles;
        [Spec(Label = "CA Descriptions", Group = "Crank Angles", IsParameterizable = false, Usage = SpecUsage.Generated, Exposure=ExposureLevel.NotExposed)]
        public Dictionary<double, string> CADescription;
        /// <summary>
        /// The handler compares these values to the exact string "Mesh Generated"; any other
        /// spelling or case does not count as generated.
        /// </summary>
        [Spec(Label = "CA Mesh Status", Group = "Crank Angles", IsParameterizable = false, Usage = SpecUsage.Generated, Exposure=ExposureLevel.NotExposed)]
        public Dictionary<double, string> CAMeshStatus;
        [Spec(Label = "CA Skewness", Group = "Crank Angles", IsParameterizable = false, Usage = SpecUsage.Generated, Exposure=ExposureLevel.NotExposed)]
        public Dictionary<double, double> CASkewness;
        [Spec(Label = "CA Num Elements", Group = "Crank Angles", IsParameterizable = false, Usage = SpecUsage.Generated, Exposure=ExposureLevel.NotExposed)]
        public Dictionary<double, double> CANumElements;
        [Spec(Label = "Modeler Id", Group = "Crank Angles", IsParameterizable = false, Usage = SpecUsage.Generated, Exposure=ExposureLevel.NotExposed)]
        public Dictionary<double, int> CAModelId;
        [Spec(Label = "Mesh File Path", Group = "Crank Angles", IsParameterizable = false, Usage = SpecUsage.Generated, Exposure=ExposureLevel.NotExposed)]
        public Dictionary<double, string> CAMeshFile;
        /// <summary>
        /// Spec default is 0.
        /// </summary>
        [Spec(Label = "DefaultAngle", Group = "Crank Angles", IsParameterizable = false, Default = 0, Usage = SpecUsage.Generated, Exposure=ExposureLevel.NotExposed)]
        public double DefaultAngle;
        [Spec(Label = "Mesh Settings", Group = "Crank Angles", IsParameterizable = false, Usage = SpecUsage.Generated, Exposure=ExposureLevel.NotExposed)]
        public Dictionary<double, string> CAMeshSettings;
        [Spec(Label = "Mesh Zone list", Group = "Crank Angles", IsParameterizable = false, Usage = SpecUsage.Generated, Exposure=ExposureLevel.NotExposed)]
        public Dictionary<double, string> CAMeshZoneList;
        [Spec(Label = "Mesh Type", Group = "Crank Angles", IsParameterizable = false, Usage = SpecUsage.Generated, Exposure=ExposureLevel.NotExposed)]
        public Dictionary<double, string> CAMeshTopoType;
        [Spec(Label = "Pair Systsm", Group = "Crank Angles", IsParameterizable = false, Usage = SpecUsage.Generated, Exposure=ExposureLevel.NotExposed)]
        public DataReference PairSystem;
        /// <summary>
        /// Persistent Int32 with spec default 0, kept under the KeyGrid group and not exposed.
        /// </summary>
        [Spec(Label = "Is Master", Group = "KeyGrid", Usage = SpecUsage.Generated,
            Default = 0, IsPersistent = true, Exposure=ExposureLevel.NotExposed)]
        public Int32 KeyGridSytemType;
        [Spec(Label = "Is Duplicate", Default = false, Group = "Crank Angles", Exposure=ExposureLevel.NotExposed, Usage=SpecUsage.OutputOnly, IsParameterizable = false)]
        public bool IsDuplicateSystem;
        /// <summary>
        /// A single string, unlike BasicSettings, which is a dictionary.
        /// </summary>
        [Spec(Label = "Basic Settings", Default = "", Group = "Solver Settings", Usage = SpecUsage.Generated,Exposure=ExposureLevel.NotExposed)]
        public string BasicSettingsForte;
        [Spec(Label = "Boundary Condition Values", Group = "Solver Settings", Usage = SpecUsage.Generated, Exposure=ExposureLevel.NotExposed, IsParameterizable = false)]
        public Dictionary<string, string> BoundaryConditionsForte;
        [Spec(Label = "Monitor Settings", Group = "Solver Settings", Usage = SpecUsage.Generated,Exposure=ExposureLevel.NotExposed, IsParameterizable = false)]
        public Dictionary<string, string> MonitorSettingsForte;        
        [Spec(Label = "Injection Settings", Group = "Solver Settings", Usage = SpecUsage.Generated,Exposure=ExposureLevel.NotExposed, IsParameterizable = false)]
        public Dictionary<string, string> InjectionSettingsForte;
        [Spec(Label = "Spark Settings", Group = "Solver Settings", Usage = SpecUsage.Generated,Exposure=ExposureLevel.NotExposed, IsParameterizable = false)]
        public Dictionary<string, string> SparkSettingsForte;
        [Spec(Label = "Initialization Settings", Group = "Solver Settings", Usage = SpecUsage.Generated,Exposure=ExposureLevel.NotExposed, IsParameterizable = false)]
        public Dictionary<string, string> InitSettingsForte;
        /// <summary>
        /// Created empty in the constructor, so callers can add entries without a null check.
        /// </summary>
        [Spec(Usage = SpecUsage.OutputOnly, Label = "Connections", Exposure=ExposureLevel.NotExposed)]
        public Dictionary<DataReference, Guid> Connections;
        /// <summary>
        /// ReadOnly and OutputOnly; created empty in the constructor.
        /// </summary>
        [Spec(Access = SpecAccess.ReadOnly, Usage = SpecUsage.OutputOnly, Exposure = ExposureLevel.NotExposed)]
        public List<Guid> Guids;
        /// <summary>
        /// The two option labels Yes and No are shown for enumYN and the default is eICNo; the
        /// handler offers this member only for motored or combustion runs whose mesh is not up to
        /// date.
        /// </summary>
        [Spec(Label = "KeyGrid", Group = "KeyGrid", Usage = SpecUsage.OutputOnly, Default = enumYN.eICNo, OptionLabels = new string[] {"Yes","No"}, Exposure = ExposureLevel.Public)]
        public enumYN ICKeyGridOption;
        /// <summary>
        /// Persistent and on by default; shown together with CrankAngleSelector.
        /// </summary>
        [Spec(Label = "Reset Mesh on Keygrid Mesh Failure", Group = "KeyGrid", Usage = SpecUsage.Generated,Exposure=ExposureLevel.Public, Default = true, IsPersistent = true)]
        public bool ICResetMeshOnFailure;
        /// <summary>
        /// These backing fields hold null, an empty string, or whatever CopyAndRegisterICEFile
        /// returned, which is a relative path or, if no copy was made, the original value.
        /// </summary>
        private string userBCProfileFile;
        private string usersettingsFilePath;
        private string preIterationJournal;
        private string preIterationJournalForte;
        private string postIterationJournal;
        #endregion Fields


        #region Properties
        /// <summary>
        /// Gets or sets path to user boundary condition profile journal file
        /// </summary>
        [Spec(Label = "User Boundary Condition Profiles", Default = "", Group = "Journal Customization",
            Exposure = ExposureLevel.Public, Usage = SpecUsage.OutputOnly, Access=SpecAccess.Public, SpecType = typeof(FilePathSpec))]
        public string UserBCProfileFile
        {
            get
            {
                // Returns the stored path, which can differ from the value assigned, because the
                // setter may have replaced it with a project-relative path.
                return userBCProfileFile;
            }
            set
            {
                // Null and empty values are stored unchanged and never touch the file system; any
                // other value is passed to CopyAndRegisterICEFile, so for an existing bc.jou the
                // stored value becomes the system directory name, the addin name and bc.jou
                // joined.
                if (!string.IsNullOrEmpty(value))
                {
                    userBCProfileFile = CopyAndRegisterICEFile(value);
                }
                else
                {
                    userBCProfileFile = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets path to user journal file containing user modifications to boundary conditions and monitors creation/editing
        /// </summary>
        [Spec(Label = "User Boundary Conditions and Monitor Settings", Default = "icUserSettings.txt", Group = "Journal Customization",
            Exposure = ExposureLevel.Public, Usage = SpecUsage.OutputOnly, Access=SpecAccess.Public, SpecType = typeof(FilePathSpec))]
        public string UserSettingsFilePath
        {
            get
            {
                return usersettingsFilePath;
            }
            set
            {
                // The default icUserSettings.txt is a bare name, so File.Exists checks it against
                // the process's current directory; if no file is found there, it is stored
                // unchanged.
                if (!string.IsNullOrEmpty(value))
                {
                    usersettingsFilePath = CopyAndRegisterICEFile(value);
                }
                else
                {
                    usersettingsFilePath = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets path to pre-iteration journal defined by user
        /// </summary>
        [Spec(Label = "Pre Iteration Journal", Default = "", Group = "Journal Customization", Exposure = ExposureLevel.Public, Usage = SpecUsage.Generated,Access=SpecAccess.Public, SpecType = typeof(FilePathSpec))]
        public string PreIterationJournal
        {
            get
            {
                return preIterationJournal;
            }
            set
            {
                // Same rule as the other journal paths: a non-empty value is copied when the file
                // exists, and otherwise kept as given.
                if (!string.IsNullOrEmpty(value))
                {
                    preIterationJournal = CopyAndRegisterICEFile(value);
                }
                else
                {
                    preIterationJournal = value;
                }
            }
        }
        /// <summary>
        /// Gets or sets path to Forte initial setup journal defined by user
        /// </summary>
        [Spec(Label = "Forte initial setup journal", Default = "", Group = "Journal Customization", Exposure = ExposureLevel.Public, Usage = SpecUsage.Generated,Access=SpecAccess.Public, SpecType = typeof(FilePathSpec))]
        public string PreIterationJournalForte
        {
            get { return preIterationJournalForte; }
            set
            {
                // Same copy-and-register rule as PreIterationJournal, with its own backing field.
                if (!string.IsNullOrEmpty(value))
                {
                    preIterationJournalForte = CopyAndRegisterICEFile(value);
                }
                else
                {
                    preIterationJournalForte = value;
                }
            }
        }
        /// <summary>
        /// Gets or sets path to post-iteration journal defined by user
        /// </summary>
        [Spec(Label = "Post Iteration Journal", Default = "", Group = "Journal Customization", Exposure = ExposureLevel.Public, Usage = SpecUsage.OutputOnly, Access=SpecAccess.Public, SpecType = typeof(FilePathSpec))]
        public string PostIterationJournal
        {
            get
            {
                return postIterationJournal;
            }
            set
            {
                // Same rule again; the copy overwrites any earlier file with the same name in the
                // addin directory, so two journal properties whose files share a name share one
                // copy.
                if (!string.IsNullOrEmpty(value))
                {
                    postIterationJournal = CopyAndRegisterICEFile(value);
                }
                else
                {
                    postIterationJournal = value;
                }
            }
        }

        #endregion /Properties
        #region Methods
        /// <summary>
        /// Copies the file to the system's addin directory in the project and returns its path relative to the project
        /// </summary>
        /// <param name="iFilePath">Path of file</param>
        public string CopyAndRegisterICEFile(string iFilePath)
        {
            // Starting from the input means a missing file or any failure returns the path exactly
            // as passed in.
            string fileRelPath = iFilePath;
            try
            {
                // File.Exists is false for a null, empty, missing or unreachable path, which skips
                // the copy and returns the input.
                if (File.Exists(iFilePath))
                {
                    // The design point work directory name and the per-system container directory
                    // name together fix where the addin directory is placed.
                    string strDirectoryName = CurrentContext.AsWriteContext.Project.FileManager.DesignPointWorkDirectoryName;
                    // Resolves the unique directory name of the system that owns this entity's
                    // container; it needs Container to be set, and a failure falls into the catch
                    // below.
                    string container = Melmedex.ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(CurrentContext.AsWriteContext, this.Container.ContainerReference);
                    string strPath = CurrentContext.AsWriteContext.Project.FileManager.GetAddinDirectoryPath(strDirectoryName, container, Addin.AddinName, true);
                    // The relative path uses only the container directory and the addin name, not
                    // the work directory, so it stays relative to the project.
                    fileRelPath = Path.Combine(container, Addin.AddinName);
                    string sourceChildFilename = Path.GetFileName(iFilePath);
                    string destinationFileName = Path.Combine(strPath, sourceChildFilename);
                    // Example: container directory C1, addin name A and source file run.jou give
                    // the stored path C1, A and run.jou joined, while the copy goes to the addin
                    // directory path with run.jou appended.
                    fileRelPath = Path.Combine(fileRelPath, sourceChildFilename);
                    // Skips copying a file onto itself when the source already sits at the
                    // destination; this is an exact string comparison, so the same file written
                    // with different case or separators is still copied.
                    if (destinationFileName != iFilePath)
                    {
                        // An existing file with the same name in the addin directory is
                        // overwritten.
                        Utilities.FileSystem.CopyFile(iFilePath, destinationFileName, DuplicateFileResolvePolicy.Overwrite);
                    }

                }
            }
            catch (Exception)
            {
                // Resetting is needed because fileRelPath was already changed to the relative form
                // before the copy; without it, a failed copy would store a path to a file that was
                // never written.
                fileRelPath = iFilePath;
            }
            return fileRelPath;
        }

        #endregion
        /// <summary>
        ///     Constructor
        /// </summary>
        public ICESetupData(string name, DataObjectContainer Container)
            : base(name, Container)
        {
            // Only these three collections are created; the other list and dictionary fields start
            // null, and code that reads them has to allow for that.
            Guids = new List<Guid>();
            Connections = new Dictionary<DataReference, Guid>();
            SelectedCrankAngles = new List<double>();
        }
    }
}
