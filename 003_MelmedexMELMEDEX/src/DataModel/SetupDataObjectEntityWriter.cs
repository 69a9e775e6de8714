using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.MELMEDEX.DataModel
{

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetupDataObjectEntityWriter : SetupDataObjectEntityReader
    {

        /// <summary>readonly reference to the project this entity is part of (same as base but with Write type).</summary>
        private readonly Project _project;

        /// <summary>Constructor which sets the _entity and _project.</summary>
        public SetupDataObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
        
        #region Properties
        /// <summary>Property for CommandLineOptions</summary>
        public new string CommandLineOptions
        {
            get {
                return base.CommandLineOptions; 
            }
            set {
                _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {{"CommandLineOptions", value}});
            }
        }
        /// <summary>Property for DatabaseMemory</summary>
        public new int DatabaseMemory
        {
            get {
                return base.DatabaseMemory; 
            }
            set {
                _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {{"DatabaseMemory", value}});
            }
        }
        /// <summary>Property for WorkspaceMemory</summary>
        public new int WorkspaceMemory
        {
            get {
                return base.WorkspaceMemory; 
            }
            set {
                _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {{"WorkspaceMemory", value}});
            }
        }
        /// <summary>Property for Processors</summary>
        public new int Processors
        {
            get {
                return base.Processors; 
            }
            set {
                _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {{"Processors", value}});
            }
        }
        /// <summary>Property for JobName</summary>
        public new string JobName
        {
            get {
                return base.JobName; 
            }
            set {
                _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {{"JobName", value}});
            }
        }
        /// <summary>Property for License</summary>
        public new string License
        {
            get {
                return base.License; 
            }
            set {
                _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {{"License", value}});
            }
        }
        /// <summary>Property for Graphics</summary>
        public new string Graphics
        {
            get {
                return base.Graphics; 
            }
            set {
                _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {{"Graphics", value}});
            }
        }
        /// <summary>Property for Distributed</summary>
        public new bool Distributed
        {
            get {
                return base.Distributed; 
            }
            set {
                _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {{"Distributed", value}});
            }
        }
        /// <summary>Property for MPIType</summary>
        public new System.Object MPIType
        {
            get {
                return base.MPIType; 
            }
            set {
                _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {{"MPIType", value}});
            }
        }
        /// <summary>Property for MachineList</summary>
        public new string MachineList
        {
            get {
                return base.MachineList; 
            }
            set {
                _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {{"MachineList", value}});
            }
        }
        /// <summary>Property for GPUAccelerator</summary>
        public new System.Object GPUAccelerator
        {
            get {
                return base.GPUAccelerator; 
            }
            set {
                _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {{"GPUAccelerator", value}});
            }
        }
        /// <summary>Property for NumberOfGpusPerMachine</summary>
        public new int NumberOfGpusPerMachine
        {
            get {
                return base.NumberOfGpusPerMachine; 
            }
            set {
                _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {{"NumberOfGpusPerMachine", value}});
            }
        }
        /// <summary>Property for ReadStartMelviren</summary>
        public new bool ReadStartMelviren
        {
            get {
                return base.ReadStartMelviren; 
            }
            set {
                _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {{"ReadStartMelviren", value}});
            }
        }
        /// <summary>Property for CustomExecutablePath</summary>
        public new string CustomExecutablePath
        {
            get {
                return base.CustomExecutablePath; 
            }
            set {
                _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {{"CustomExecutablePath", value}});
            }
        }
        /// <summary>Property for DownloadDistributedFiles</summary>
        public new bool DownloadDistributedFiles
        {
            get {
                return base.DownloadDistributedFiles; 
            }
            set {
                _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {{"DownloadDistributedFiles", value}});
            }
        }
        /// <summary>Property for InputFiles</summary>
        public new System.Collections.Generic.List<DataReference> InputFiles
        {
            get {
                return base.InputFiles; 
            }
            set {
                _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {{"InputFiles", value}});
            }
        }
        /// <summary>Property for ReferenceFiles</summary>
        public new System.Collections.Generic.List<DataReference> ReferenceFiles
        {
            get {
                return base.ReferenceFiles; 
            }
            set {
                _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {{"ReferenceFiles", value}});
            }
        }
        /// <summary>Property for SetupHash</summary>
        public new string SetupHash
        {
            get {
                return base.SetupHash; 
            }
            set {
                _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {{"SetupHash", value}});
            }
        }
        #endregion
        
    }
}
