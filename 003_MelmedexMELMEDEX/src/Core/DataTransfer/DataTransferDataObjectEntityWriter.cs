using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.MELMEDEX.Core.DataTransfer
{

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class DataTransferDataObjectEntityWriter : DataTransferDataObjectEntityReader
    {

        /// <summary>readonly reference to the project this entity is part of (same as base but with Write type).</summary>
        private readonly Project _project;

        /// <summary>Constructor which sets the _entity and _project.</summary>
        public DataTransferDataObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
        
        #region Properties
        /// <summary>Property for FileName</summary>
        public new string FileName
        {
            get {
                return base.FileName; 
            }
            set {
                _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {{"FileName", value}});
            }
        }
        /// <summary>Property for Deleted</summary>
        public new bool Deleted
        {
            get {
                return base.Deleted; 
            }
            set {
                _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {{"Deleted", value}});
            }
        }
        /// <summary>Property for Data</summary>
        public new DataReference Data
        {
            get {
                return base.Data; 
            }
            set {
                _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {{"Data", value}});
            }
        }
        /// <summary>Property for Key</summary>
        public new System.Object Key
        {
            get {
                return base.Key; 
            }
            set {
                _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {{"Key", value}});
            }
        }
        /// <summary>Property for UpstreamContainer</summary>
        public new Melmedex.Core.DataModel.ProjectSystem.DataContainerReference UpstreamContainer
        {
            get {
                return base.UpstreamContainer; 
            }
            set {
                _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> {{"UpstreamContainer", value}});
            }
        }
        #endregion
        
    }
}
