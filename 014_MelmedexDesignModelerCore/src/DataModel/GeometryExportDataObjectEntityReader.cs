using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System;


#region Generated Accessor Class


/* This file is machine generated. DO NOT MODIFY, since your edits will be lost. */


namespace Melmedex.DesignModeler.Core.DataModel {
    /// <summary>
    /// Class <code>GeometryExportDataObjectEntityReader</code> provides read access to data in a <code>GeometryExportDataObject</code>.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GeometryExportDataObjectEntityReader {

        public const string TypeString = "GeometryExportDataObject";

        protected readonly DataReference _entity;

        private readonly IReadDataModel _project;

        public GeometryExportDataObjectEntityReader(DataReference entityReference, IReadDataModel project) {
           if (entityReference.Type != TypeString) {
              throw new ArgumentException("Expected entity of type GeometryExportDataObject, got " + entityReference.Type, "entityReference");
           }
           this._entity = entityReference;            
           this._project = project;
        }




        /// <summary>
        /// Gets the DataType value, which holds the type identifier for the data being transferred.
        /// </summary>
        public  string DataType  {
            get {
                return (string)_project.GetProperty(_entity, "DataType");
            }
        }




        /// <summary>
        /// Gets the TransferFile value, which references the file object being transferred (it may be a real file or a transient file in a queue).
        /// </summary>
        public  DataReference TransferFile  {
            get {
                return (DataReference)_project.GetProperty(_entity, "TransferFile");
            }
        }




        /// <summary>
        /// Gets the IsDataUpToDate value, which indicates whether the file is up-to-date with respect to the source data (if the source data doesn't support staling tests, then this is always true).
        /// </summary>
        public  bool IsDataUpToDate  {
            get {
                return (bool)_project.GetProperty(_entity, "IsDataUpToDate");
            }
        }

        #region Static Property Accessors


        /// <summary>
        /// Static version of { link #DataType}.        
        /// </summary>
        public static string GetDataType(DataReference entity, IReadDataModel project) {
            return new GeometryExportDataObjectEntityReader(entity, project).DataType;
        }

        /// <summary>
        /// Static version of <code>#setDataType</code>.        
        /// </summary>
        public static void SetDataType(DataReference entity, string DataType, Project project) {
            new GeometryExportDataObjectEntityWriter(entity, project).DataType = DataType;
        }




        /// <summary>
        /// Static version of { link #TransferFile}.        
        /// </summary>
        public static DataReference GetTransferFile(DataReference entity, IReadDataModel project) {
            return new GeometryExportDataObjectEntityReader(entity, project).TransferFile;
        }

        /// <summary>
        /// Static version of <code>#setTransferFile</code>.        
        /// </summary>
        public static void SetTransferFile(DataReference entity, DataReference TransferFile, Project project) {
            new GeometryExportDataObjectEntityWriter(entity, project).TransferFile = TransferFile;
        }




        /// <summary>
        /// Static version of { link #IsDataUpToDate}.        
        /// </summary>
        public static bool GetIsDataUpToDate(DataReference entity, IReadDataModel project) {
            return new GeometryExportDataObjectEntityReader(entity, project).IsDataUpToDate;
        }

        /// <summary>
        /// Static version of <code>#setIsDataUpToDate</code>.        
        /// </summary>
        public static void SetIsDataUpToDate(DataReference entity, bool IsDataUpToDate, Project project) {
            new GeometryExportDataObjectEntityWriter(entity, project).IsDataUpToDate = IsDataUpToDate;
        }

        #endregion
    }

}
#endregion
