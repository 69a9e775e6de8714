using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;


#region Generated Accessor Class


/* This file is machine generated. DO NOT MODIFY, since your edits will be lost. */


namespace Melmedex.DesignModeler.Core.DataModel {
    /// <summary>
    /// Class <code>GeometryExportDataObjectEntityWriter</code> provides write access to data in a <code>GeometryExportDataObject</code>.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GeometryExportDataObjectEntityWriter : GeometryExportDataObjectEntityReader {

        private readonly Project _project;

        public GeometryExportDataObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project) {
            this._project = project;
        }




        /// <summary>
        /// Sets the DataType value, which holds the type identifier for the data being transferred.
        /// </summary>
        public new string DataType  {
            get {
                return base.DataType;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("DataType", value);
                _project.SetProperties(_entity, properties);
            }
        }




        /// <summary>
        /// Sets the TransferFile value, which references the file object being transferred (it may be a real file or a transient file in a queue).
        /// </summary>
        public new DataReference TransferFile  {
            get {
                return base.TransferFile;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("TransferFile", value);
                _project.SetProperties(_entity, properties);
            }
        }




        /// <summary>
        /// Sets the IsDataUpToDate value, which indicates whether the file is up-to-date with respect to the source data (if the source data doesn't support staling tests, then this is always true).
        /// </summary>
        public new bool IsDataUpToDate  {
            get {
                return base.IsDataUpToDate;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("IsDataUpToDate", value);
                _project.SetProperties(_entity, properties);
            }
        }

    }

}
#endregion
