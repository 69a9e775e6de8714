/*
 * Holds the persisted state of the model cell of a hydrodynamic diffraction system.
 * Spec-attributed fields describe its properties, while the directory, file references, cell state
 * and a few flags are written by hand. On save, AugmentPersistedData turns each file reference
 * into the persistent id of its base design point file, or the string "null" when there is none,
 * and adds the cell state as an int. ProcessAugmentedPersistedData reads the same keys back and
 * re-resolves the references. Both methods set SavedState equal to State and call the base
 * implementation after handling their own keys, so the key names in the two methods must stay in
 * step.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Lifetime;
using Melmedex.AQWA.Commands.HelperClasses;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities.Collections;
using Melmedex.Core.FileManagement.Queries;

namespace Melmedex.AQWA.DataModel
{
    [DataEntityAttribute("AqwaModel",
        Exposure=ExposureLevel.Transparent,
        Usage=SpecUsage.Input,
        JournalVariableName="Model")]
    public class ModelDataObject : DataObject, IAQWADataObject
    {
        [SpecAttribute(Exposure=ExposureLevel.Hidden,
        Usage=SpecUsage.Input)]
        public string Caption;

        [SpecAttribute(Exposure=ExposureLevel.Hidden,
        Usage=SpecUsage.Input)]
        public string coordinate;

        /// <summary>
        /// Not spec-attributed. Like FileReferenceMesh, it is kept only through the hand-written
        /// persistence below, which stores it as a persistent id string or as "null".
        /// </summary>
        public DataReference FileReference;

        public DataReference FileReferenceMesh;

        public string Directory;

        /// <summary>
        /// Stored under the key "CellState" as an int and cast back on resume. SavedState is set
        /// equal to it on every save and resume, so SavedState holds the value as of the last save
        /// or resume.
        /// </summary>
        public State State;

        public State SavedState;

        [SpecAttribute(
            Access=SpecAccess.Advanced,
            Group="Geometry",
            Label="Geometry Selected",
            Usage=SpecUsage.Input)]
        public bool GeometrySelected;
        
        [SpecAttribute(
            Exposure=ExposureLevel.Hidden,
            Default=false,
            Usage=SpecUsage.Input)]
        public bool GeometryAttached;

        [SpecAttribute(
            Exposure=ExposureLevel.Hidden,
            Default="",
            Usage=SpecUsage.Input)]
        public string ModelHash;

        [SpecAttribute(
            Exposure=ExposureLevel.Hidden,
            Usage=SpecUsage.Input)]
        public string StableHash;

        [SpecAttribute(
            Exposure=ExposureLevel.Hidden,
            Usage=SpecUsage.Input)]
        public string SystemName;


        [SpecAttribute(
            Exposure=ExposureLevel.Hidden,
            Group="Geometry",
            Label="Last geometry Update",
            Usage=SpecUsage.Input)]
        public Int64 GeomUpdate;

        [SpecAttribute(
            Exposure=ExposureLevel.Hidden,
            Usage=SpecUsage.Input)]
        public Int64 GeomUsedUpdate;

        [SpecAttribute(
            Access=SpecAccess.Advanced,
            Group="AQWAWB",
            Label="System Name",
            Usage=SpecUsage.Input)]
        public string ProjectName;

        [SpecAttribute(
            Access = SpecAccess.Advanced,
            Usage = SpecUsage.Input,
            Group = "AQWAWB",
            Label = "Database files written")]
        public bool AQDBDatabaseFilesWritten;

        [SpecAttribute(
            Exposure=ExposureLevel.Hidden,
            Default="",
            Usage=SpecUsage.Input)]
        public string DuplicateFiles;


        [SpecAttribute(
            Exposure=ExposureLevel.Hidden,
            Default=false,
            Usage=SpecUsage.Input)]
        public bool LeaveHashes;

        [SpecAttribute(
            Exposure=ExposureLevel.Hidden,
            Default="",
            Usage=SpecUsage.Input)]
        public List<String> RemoveList = new List<String>();

        [SpecAttribute(
            Exposure=ExposureLevel.Hidden,
            Default="",
            Usage=SpecUsage.Input)]
        public List<string> LivestateProcessedRemoveList = new List<string>();

        [SpecAttribute(
            Default=null,
            Access=SpecAccess.Read,
            Label="Physics",
            Group="System Information",
            Usage=SpecUsage.Input)]
        public string PhysicsType;

        [SpecAttribute(
            Default=null,
            Access=SpecAccess.Read,
            Label="Analysis",
            Group="System Information",
            Usage=SpecUsage.Input)]
        public string AnalysisType;

        [SpecAttribute(
            Default=null,
            Access=SpecAccess.Read,
            Label="Solver",
            Group="System Information",
            Usage=SpecUsage.Input)]
        public string SolverType;

        [SpecAttribute(
            Exposure = ExposureLevel.Hidden,
            Default = false,
            Usage = SpecUsage.Input)]
        public bool ImportFile;

        /// <summary>
        /// Starts at 1 in the constructor and is persisted under its own name as an int. Resume
        /// casts it with (Int32), so the stored value must remain an Int32.
        /// </summary>
        public int RefreshChanges;

        [SpecAttribute(
            Exposure = ExposureLevel.Hidden,
            Default = 0,
            Usage = SpecUsage.Input)]
        public int ModelDesignPoint;

        /// <summary>
        /// Persisted by hand. On resume it is read through DataModelHelper.ResumeProperty with
        /// false passed as the default, while the other keys are indexed directly.
        /// </summary>
        public bool ParameterValueModified;

        /// <summary>
        /// One helper is created per object in the constructor. It is not among the keys written by
        /// AugmentPersistedData.
        /// </summary>
        private ProgressHelper m_ProgressHelper;
        public ProgressHelper ProgressHelper
        {
            get
            {
                return m_ProgressHelper;
            }
            set
            {
                m_ProgressHelper = value;
            }
        }

        public ModelDataObject(String name, DataObjectContainer container)
            : base(name, container)
        {
            Caption = "Model";
            coordinate = "??";
            // ProjectName copies this formatted text on the next line, so both names start equal.
            // Because strings are immutable, assigning one later does not change the other.
            SystemName = Message.Format("Hydrodynamic Diffraction");
            ProjectName = SystemName;
            Directory = "";
            FileReference = null;
            FileReferenceMesh = null;
            State = State.UpToDate;
            SavedState = State;
            GeometrySelected = false;
            GeometryAttached = false;
            GeomUpdate = 0;
            GeomUsedUpdate = 0;
            // ModelHash is a full Guid string of 36 characters in the default format. StableHash,
            // on the next line, keeps only the first 8 hex digits and appends "Model": a Guid
            // beginning 3f2a9c1e gives "3f2a9c1eModel". Each construction draws fresh Guids for
            // both values.
            ModelHash = Guid.NewGuid().ToString();
            StableHash = Guid.NewGuid().ToString().Substring(0,8) + "Model";
            m_ProgressHelper = new ProgressHelper();
            AQDBDatabaseFilesWritten = false;
            DuplicateFiles="";
            LeaveHashes=false;
            RemoveList.Clear();
            ImportFile = false;
            LivestateProcessedRemoveList.Clear();
            RefreshChanges = 1;
            ModelDesignPoint = 0;
        }

        public override void AugmentPersistedData(System.Collections.Generic.IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // The "null" strings are the sentinels that ProcessAugmentedPersistedData compares
            // against. Using strings means both keys always hold a string, which the resume side
            // casts with (string).
            string sFileID = "null";
            string sFileID_Mesh = "null";
            dataPairs.Add("Directory", this.Directory);

            if (FileReference != null)
            {
                // The stored id belongs to the design point file named "dp" plus the file
                // manager's base design point name, not to FileReference itself. For example, a
                // base name of "0" queries "dp0".
                DataReference result =
                    GetDesignPointFileQuery.InvokeAndWait(
                        this.FileReference, 
                        string.Format("dp{0}", context.Project.FileManager.BaseDesignPointName));
                PersistentDataId id = context.Project.GetPersistentId(result);
                sFileID = id.ToString();
            }
            if (FileReferenceMesh != null)
            {
                DataReference result =
                    GetDesignPointFileQuery.InvokeAndWait(
                        this.FileReferenceMesh,
                        string.Format("dp{0}", context.Project.FileManager.BaseDesignPointName));
                PersistentDataId id = context.Project.GetPersistentId(result);
                sFileID_Mesh = id.ToString();
            }
            dataPairs.Add("FileReference", sFileID);
            dataPairs.Add("FileReferenceMesh", sFileID_Mesh);
            
            // The current state is marked as saved just before it is written as an int.
            SavedState = State;
            dataPairs.Add("CellState", (int)this.State);

            dataPairs.Add("RefreshChanges", RefreshChanges);

            dataPairs.Add("ParameterValueModified", ParameterValueModified);
            base.AugmentPersistedData(dataPairs, context);
        }

        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            string sFileID = "null";
            string sFileID_Mesh = "null";
            // Directory, FileReference, FileReferenceMesh, CellState and RefreshChanges are
            // indexed directly, so they are expected to be present exactly as AugmentPersistedData
            // wrote them.
            this.Directory = (string)dataPairs["Directory"];

            sFileID = (string)dataPairs["FileReference"];
            // Any value other than "null" is a persistent id. It is turned back into a
            // DataReference and then passed through the design-point query with no design point
            // name, and the query's result replaces the reference.
            if (sFileID != "null")
            {
                FileReference = context.Project.GetPersistedDataReference(
                    new PersistentDataId(sFileID));
                FileReference = GetDesignPointFileQuery.InvokeAndWait(FileReference, null);
            }
            else
            {
                FileReference = null;
            }
            sFileID_Mesh = (string)dataPairs["FileReferenceMesh"];
            if (sFileID_Mesh != "null")
            {
                FileReferenceMesh = context.Project.GetPersistedDataReference(
                    new PersistentDataId(sFileID_Mesh));
                FileReferenceMesh = GetDesignPointFileQuery.InvokeAndWait(FileReferenceMesh, null);
            }
            else
            {
                FileReferenceMesh = null;
            }
            // CellState was stored as an int, and this cast restores the enum. SavedState is then
            // aligned, so State and SavedState are equal right after resume.
            this.State = (State)dataPairs["CellState"];

            SavedState = State;

            RefreshChanges = (Int32)dataPairs["RefreshChanges"];

            ParameterValueModified = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.ResumeProperty<bool>(dataPairs, "ParameterValueModified", false);
            base.ProcessAugmentedPersistedData(dataPairs, context);
        }

        public void Clean(IProtectedContext context)
        {
        }

        public void PerformPostResumeStep(Melmedex.Core.Persistence.PersistenceContext context)
        {
        }


        public void Reset(IProtectedContext context)
        {
        }        
    }
}
