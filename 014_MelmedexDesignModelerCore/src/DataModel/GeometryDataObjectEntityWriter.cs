using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System;


#region Generated Accessor Class


/* This file is machine generated. DO NOT MODIFY, since your edits will be lost. */


namespace Melmedex.DesignModeler.Core.DataModel {
    /// <summary>
    /// Class <code>GeometryDataObjectEntityWriter</code> provides write access to data in a <code>GeometryDataObject</code>.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GeometryDataObjectEntityWriter : GeometryDataObjectEntityReader {

        private readonly Project _project;

        public GeometryDataObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project) {
            this._project = project;
        }




        public new string _geometryFileRelativePath  {
            get {
                return base._geometryFileRelativePath;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("_geometryFileRelativePath", value);
                _project.SetProperties(_entity, properties);
            }
        }




        public new string _geometryTeamcenterConnection  {
            get {
                return base._geometryTeamcenterConnection;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("_geometryTeamcenterConnection", value);
                _project.SetProperties(_entity, properties);
            }
        }




        public new string _geometryPlugInName  {
            get {
                return base._geometryPlugInName;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("_geometryPlugInName", value);
                _project.SetProperties(_entity, properties);
            }
        }




        public new DataReference GeomFileReference  {
            get {
                return base.GeomFileReference;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("GeomFileReference", value);
                _project.SetProperties(_entity, properties);
            }
        }




        public new DataReference GeomRepositoryFileReference  {
            get {
                return base.GeomRepositoryFileReference;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("GeomRepositoryFileReference", value);
                _project.SetProperties(_entity, properties);
            }
        }




        public new bool GeometryImportAttachFileViaTemp  {
            get {
                return base.GeometryImportAttachFileViaTemp;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("GeometryImportAttachFileViaTemp", value);
                _project.SetProperties(_entity, properties);
            }
        }




        public new string Guid  {
            get {
                return base.Guid;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("Guid", value);
                _project.SetProperties(_entity, properties);
            }
        }




        public new int ObjectState  {
            get {
                return base.ObjectState;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("ObjectState", value);
                _project.SetProperties(_entity, properties);
            }
        }




        public new int ObjectStateAtLastSave  {
            get {
                return base.ObjectStateAtLastSave;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("ObjectStateAtLastSave", value);
                _project.SetProperties(_entity, properties);
            }
        }




        public new bool IsGeneratingModel  {
            get {
                return base.IsGeneratingModel;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("IsGeneratingModel", value);
                _project.SetProperties(_entity, properties);
            }
        }




        public new bool ParameterExist  {
            get {
                return base.ParameterExist;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("ParameterExist", value);
                _project.SetProperties(_entity, properties);
            }
        }




        public new object UpstreamConnections  {
            get {
                return base.UpstreamConnections;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("UpstreamConnections", value);
                _project.SetProperties(_entity, properties);
            }
        }




        public new Dictionary<DataReference, string> ImportedFeatures  {
            get {
                return base.ImportedFeatures;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("ImportedFeatures", value);
                _project.SetProperties(_entity, properties);
            }
        }




        public new bool IsSpaceClaimGeometry  {
            get {
                return base.IsSpaceClaimGeometry;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("IsSpaceClaimGeometry", value);
                _project.SetProperties(_entity, properties);
            }
        }




        public new bool IsModelerModeEnabled  {
            get {
                return base.IsModelerModeEnabled;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("IsModelerModeEnabled", value);
                _project.SetProperties(_entity, properties);
            }
        }




        public new bool trackNonParametricChange  {
            get {
                return base.trackNonParametricChange;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("trackNonParametricChange", value);
                _project.SetProperties(_entity, properties);
            }
        }




        public new object DesignPointAGDBFileStalenessStatus  {
            get {
                return base.DesignPointAGDBFileStalenessStatus;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("DesignPointAGDBFileStalenessStatus", value);
                _project.SetProperties(_entity, properties);
            }
        }




        public new DataReference previousDesignPointDataRefForDesignPointChangedEvent  {
            get {
                return base.previousDesignPointDataRefForDesignPointChangedEvent;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("previousDesignPointDataRefForDesignPointChangedEvent", value);
                _project.SetProperties(_entity, properties);
            }
        }




        public new bool AreParametersOutOfDate  {
            get {
                return base.AreParametersOutOfDate;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("AreParametersOutOfDate", value);
                _project.SetProperties(_entity, properties);
            }
        }




        public new string FilePathInDM  {
            get {
                return base.FilePathInDM;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("FilePathInDM", value);
                _project.SetProperties(_entity, properties);
            }
        }




        public new string FilePathAfterRepair  {
            get {
                return base.FilePathAfterRepair;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("FilePathAfterRepair", value);
                _project.SetProperties(_entity, properties);
            }
        }




        public new bool IsFileRepaired  {
            get {
                return base.IsFileRepaired;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("IsFileRepaired", value);
                _project.SetProperties(_entity, properties);
            }
        }




        public new string CadSourceType  {
            get {
                return base.CadSourceType;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("CadSourceType", value);
                _project.SetProperties(_entity, properties);
            }
        }

    }

}
#endregion
