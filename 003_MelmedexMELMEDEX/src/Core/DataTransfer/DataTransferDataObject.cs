/*
 * Copies a file referenced by upstream data into a working directory, records the copied file's
 * name, and can later delete that copy. CreateTransferDataObject maps a transfer type string to a
 * concrete handler subclass. Each subclass supplies DataType and TransferType and may override
 * FileRefProperty to pick which property of the upstream reference holds the file. RetrieveData
 * reads that property and passes it to CopyFileReference, which stores the bare file name in
 * FileName. DeleteData resolves FileName against the working directory later.
 * ReferenceDataTransferDataObject adds a display name taken from the first component of the
 * referenced data's container.
 */
namespace Melmedex.MELMEDEX.Core.DataTransfer
{
    using Melmedex.MELMEDEX.DataModel;
    using Melmedex.Core.Commands;
    using Melmedex.ProjectSchematic.Queries;
    using Melmedex.Core.Locale;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using System;
    using System.IO;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using System.Linq;
    
    [DataEntity(DataTransferDataObject.Type, Exposure=ExposureLevel.Internal)]
    public abstract class DataTransferDataObject : DataObject 
    {
        // Fields
        string fileName;
        bool deleted;
        bool duplicated;
        DataContainerReference upstreamDataContainerReference;
        public const string Type = "DataTransferData";
        DataReference data;
        Guid key;

        // Methods
        protected DataTransferDataObject(string name, DataObjectContainer cont)
            : base(name, cont)
        {
        }
        
        /// <summary>
        /// Each recognised type string gets its own handler subclass; several type strings (such as
        /// MAPDLSolution and MAPDLResults) map to different handlers, so the string must match a
        /// case exactly, including case.
        /// </summary>
        public static DataTransferDataObject CreateTransferDataObject(string type, string name, DataObjectContainer cont)
        {
            DataTransferDataObject retData = null;
            switch (type)
            {
                case "MechanicalSetup":
                    retData = new SimulationSetupDataTransferHandler(name, cont);
                    break;
                case "SimulationGeneratedMesh":
                    retData = new SimulationGeneratedMeshTransferHandler(name, cont);
                    break;
                case "FEMSetup":
                    retData = new FESetupDataTransferHandler(name, cont);
                    break;
                case "Geometry":
                    retData = new GeometryDataTransferHandler(name, cont);
                    break;
                case "MechanicalSolution":
                    retData = new SimulationSolutionDataTransferHandler(name, cont);
                    break;
                case "MAPDLSolution":
                    retData = new MELMEDEXResultsTransferHandler(name, cont);
                    break;
				case "MAPDLDatabase":
					retData = new MELMEDEXDatabaseTransferHandler(name, cont);
            		break;
                case "MAPDLResults":
                    retData = new MELMEDEXSolverDataTransferHandler(name, cont);
                    break;
                case "MAPDLCdb":
                    retData = new ANSYSCDBTransferHandler(name, cont);
                    break;
                case "SolidSectionData":
                    retData = new SolidSectionDataTransferHandler(name, cont);
                    break;                    
                default:
                    // A null type string also ends up here, because a switch on a null string
                    // matches no case label.
                    throw new ArgumentException("Unexpected tranfer type.");
            }

            return retData;
        }
        
        public virtual void DeleteData(IFullContext context, String workingDir)
        {
            // For example, a working directory of C:\work and a FileName of SYS_mesh.rst resolve
            // to C:\work\SYS_mesh.rst.
            string path = Path.Combine(workingDir, this.FileName);
            // A file that is already gone is not an error; the method just does nothing.
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
        
        public virtual void RetrieveData(IFullContext context, DataReference dr, String workingDir)
        {
            // Passing false leaves the system-id prefix empty, so the copy keeps the source file's
            // own name.
            this.RetrieveData(context, dr, workingDir, false);
        }
        /// <summary>
        /// Reteive data from referenced source and make a copy of it with a filename that indicates the source.
        /// </summary>
        protected static string CopyFileReference(IQueryContext context, DataReference fileRef, String workingDir, string systemId)
        {
            // The referenced file is located through its Location property, which must hold a full
            // path to an existing file.
            string srcFile = DataModelHelper.GetProperty<string>(context, fileRef, "Location");
            if (String.IsNullOrEmpty(srcFile) || !File.Exists(srcFile))
            {
                // An empty path and a path whose file no longer exists both lead to this same
                // user-readable failure.
                throw new UserReadableFailureException(Message.Format("Failed to refresh upstream data. You may need to update upstream cells."));
            }

            string destFile;
            // Hardcode exemption for *_ds.dat file used by APDL datasource - it needs to be present for
            // the external APDL call.
            if (srcFile.Contains("ds.dat"))
            {
                destFile = Path.Combine(workingDir, string.IsNullOrEmpty(systemId)? "ds.dat" : systemId + "_ds.dat");
            }
            else
            {
                // For example, src C:\a\mesh.rst with systemId SYS becomes SYS_mesh.rst. With an
                // empty systemId it stays mesh.rst.
                destFile = Path.Combine(workingDir, string.IsNullOrEmpty(systemId) ? Path.GetFileName(srcFile) : systemId + "_" + Path.GetFileName(srcFile));
            }

            // Overwriting is enabled, so refreshing the data replaces an older copy with the same
            // name.
            File.Copy(srcFile, destFile, true);
            // Only the name is returned; callers combine it with the working directory when they
            // need a path.
            return Path.GetFileName(destFile);
        }

        protected void RetrieveData(IQueryContext context, DataReference dr, String workingDir, bool ensureUniqueName)
        {
            // The upstream reference is looked up through the property named by FileRefProperty,
            // so subclasses that override it read a different file property.
            DataReference fileRef = DataModelHelper.GetProperty<DataReference>(context, dr, this.FileRefProperty);
            string uniqueDir = string.Empty;
            if (ensureUniqueName)
            {
                // The prefix is the name returned for the upstream container of dr. This keeps
                // copies from different upstream systems under distinct names in the same working
                // directory.
                uniqueDir = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, dr.Container);
            }
            fileName = CopyFileReference(context, fileRef, workingDir, uniqueDir);
        }

        // Properties
        [Spec(Default="")]
        public string FileName
        {
            get
            {
                return this.fileName;
            }
            set
            {
                this.fileName = value;
            }
        }
        
        [Spec(Default=false)]
        public bool Deleted
        {
            get
            {
                return this.deleted;
            }
            set
            {
                // Setting Deleted to either true or false clears the upstream container reference
                // before the flag is stored.
                this.UpstreamContainer = null;
                this.deleted = value;
            }
        }
        
        [Spec()]
        public DataReference Data
        {
            get
            {
                return this.data;
            }
            set
            {
                this.data = value;
            }
        }
        [Spec()]
        public Guid Key
        {
            get
            {
                return this.key;
            }
            set
            {
                this.key = value;
            }
        }
        [Spec()]
        public DataContainerReference UpstreamContainer
        {
            get
            {
                return this.upstreamDataContainerReference;
            }
            set
            {
                this.upstreamDataContainerReference = value;
            }
        }
        
        public bool Duplicated       
        {
            get
            {
                return this.duplicated;
            }
            set
            {
                this.duplicated = value; 
            }
        }

        /// <summary>
        /// Defaults to the "File" property; RetrieveData uses this name to find the file reference
        /// on the upstream data.
        /// </summary>
        public virtual string FileRefProperty
        {
            get
            {
                return "File";
            }
        }

        public abstract string DataType
        {
            get;
        }

        public abstract string TransferType
        {
            get;
        }
    }

    [DataEntity(ReferenceDataTransferDataObject.Type, Exposure = ExposureLevel.Internal)]
    public abstract class ReferenceDataTransferDataObject : DataTransferDataObject, IMelmedexReferenceFile
    {
        public const string Type = "ReferenceDataTransferData";

        protected ReferenceDataTransferDataObject(string name, DataObjectContainer cont)
            : base(name, cont)
        {
        }

        public string GetDisplayName(IQueryContext context)
        {
            if (this.Data != null && this.Data.Container != null)
            {
                // First requires the container query to return at least one component; otherwise
                // LINQ throws InvalidOperationException.
                DataReference containerComponent = GetComponentsForContainerQuery.InvokeAndWait(context, this.Data.Container, false).First();
                return DataModelHelper.GetProperty<string>(context, containerComponent, "DisplayText");
            }
            // An empty string is returned when there is no Data reference or that reference has no
            // container.
            return string.Empty;
        }
    }
}
