using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.MELMEDEX.Core.DataTransfer
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class DataTransferDataObjectEntityReader
    {
        /// <summary>Entity Type as string, useful for getting the dataIdentifier.</summary>
        public const string TypeString = "DataTransferDataObject";

        /// <summary>Readonly reference to this entity. All properties are evaluated on this reference.</summary>
        protected readonly DataReference _entity;

        /// <summary>readonly reference to the project this entity is part of.</summary>
        private readonly IReadDataModel _project;

        /// <summary>Constructor which sets the _entity and _project.</summary>
        public DataTransferDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type DataTransferDataObject, got " + entityReference.Type, "entityReference");
            }

            _entity = entityReference;
            _project = project;
        }
        
        #region Properties
        /// <summary>Property for FileName</summary>
        public string FileName
        {
            get {
                return (string) (_project.GetProperty(_entity, "FileName")); 
            }
        }
        /// <summary>Property for Deleted</summary>
        public bool Deleted
        {
            get {
                return (bool) (_project.GetProperty(_entity, "Deleted")); 
            }
        }
        /// <summary>Property for Data</summary>
        public DataReference Data
        {
            get {
                return (DataReference) (_project.GetProperty(_entity, "Data")); 
            }
        }
        /// <summary>Property for Key</summary>
        public Object Key
        {
            get {
                return (_project.GetProperty(_entity, "Key")); 
            }
        }
        /// <summary>Property for UpstreamContainer</summary>
        public DataContainerReference UpstreamContainer
        {
            get {
                return (DataContainerReference) (_project.GetProperty(_entity, "UpstreamContainer")); 
            }
        }
        #endregion
        
        #region static methods
        /// <summary>Static method for FileName</summary>
        public static string GetFileName(DataReference entity, IReadDataModel project) { 
            return new DataTransferDataObjectEntityReader(entity, project).FileName; 
        }
        /// <summary>Static method for FileName</summary>
        public static void SetFileName(DataReference entity, string FileName, Project project)
        {
            new DataTransferDataObjectEntityWriter(entity, project).FileName = FileName;
        }
        /// <summary>Static method for Deleted</summary>
        public static bool GetDeleted(DataReference entity, IReadDataModel project) { 
            return new DataTransferDataObjectEntityReader(entity, project).Deleted; 
        }
        /// <summary>Static method for Deleted</summary>
        public static void SetDeleted(DataReference entity, bool Deleted, Project project)
        {
            new DataTransferDataObjectEntityWriter(entity, project).Deleted = Deleted;
        }
        /// <summary>Static method for Data</summary>
        public static DataReference GetData(DataReference entity, IReadDataModel project) { 
            return new DataTransferDataObjectEntityReader(entity, project).Data; 
        }
        /// <summary>Static method for Data</summary>
        public static void SetData(DataReference entity, DataReference Data, Project project)
        {
            new DataTransferDataObjectEntityWriter(entity, project).Data = Data;
        }
        /// <summary>Static method for Key</summary>
        public static Object GetKey(DataReference entity, IReadDataModel project) { 
            return new DataTransferDataObjectEntityReader(entity, project).Key; 
        }
        /// <summary>Static method for Key</summary>
        public static void SetKey(DataReference entity, Object Key, Project project)
        {
            new DataTransferDataObjectEntityWriter(entity, project).Key = Key;
        }
        /// <summary>Static method for UpstreamContainer</summary>
        public static DataContainerReference GetUpstreamContainer(DataReference entity, IReadDataModel project) { 
            return new DataTransferDataObjectEntityReader(entity, project).UpstreamContainer; 
        }
        /// <summary>Static method for UpstreamContainer</summary>
        public static void SetUpstreamContainer(DataReference entity, DataContainerReference UpstreamContainer, Project project)
        {
            new DataTransferDataObjectEntityWriter(entity, project).UpstreamContainer = UpstreamContainer;
        }
        #endregion
    }
}
