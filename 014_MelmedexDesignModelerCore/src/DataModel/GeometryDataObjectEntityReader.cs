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
    /// Class <code>GeometryDataObjectEntityReader</code> provides read access to data in a <code>GeometryDataObject</code>.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GeometryDataObjectEntityReader {

        public const string TypeString = "GeometryDataObject";

        protected readonly DataReference _entity;

        private readonly IReadDataModel _project;

        public GeometryDataObjectEntityReader(DataReference entityReference, IReadDataModel project) {
           if (entityReference.Type != TypeString) {
              throw new ArgumentException("Expected entity of type GeometryDataObject, got " + entityReference.Type, "entityReference");
           }
           this._entity = entityReference;            
           this._project = project;
        }




        public  string _geometryFileRelativePath  {
            get {
                return (string)_project.GetProperty(_entity, "_geometryFileRelativePath");
            }
        }




        public  string _geometryTeamcenterConnection  {
            get {
                return (string)_project.GetProperty(_entity, "_geometryTeamcenterConnection");
            }
        }




        public  string _geometryPlugInName  {
            get {
                return (string)_project.GetProperty(_entity, "_geometryPlugInName");
            }
        }




        public  DataReference GeomFileReference  {
            get {
                return (DataReference)_project.GetProperty(_entity, "GeomFileReference");
            }
        }




        public  DataReference GeomRepositoryFileReference  {
            get {
                return (DataReference)_project.GetProperty(_entity, "GeomRepositoryFileReference");
            }
        }




        public  bool GeometryImportAttachFileViaTemp  {
            get {
                return (bool)_project.GetProperty(_entity, "GeometryImportAttachFileViaTemp");
            }
        }




        public  string Guid  {
            get {
                return (string)_project.GetProperty(_entity, "Guid");
            }
        }




        public  int ObjectState  {
            get {
                return (int)_project.GetProperty(_entity, "ObjectState");
            }
        }




        public  int ObjectStateAtLastSave  {
            get {
                return (int)_project.GetProperty(_entity, "ObjectStateAtLastSave");
            }
        }




        public  bool IsGeneratingModel  {
            get {
                return (bool)_project.GetProperty(_entity, "IsGeneratingModel");
            }
        }




        public  bool ParameterExist  {
            get {
                return (bool)_project.GetProperty(_entity, "ParameterExist");
            }
        }




        public  object UpstreamConnections  {
            get {
                return _project.GetProperty(_entity, "UpstreamConnections");
            }
        }




        public  Dictionary<DataReference, string> ImportedFeatures  {
            get {
                return (Dictionary<DataReference, string>)_project.GetProperty(_entity, "ImportedFeatures");
            }
        }




        public  bool IsSpaceClaimGeometry  {
            get {
                return (bool)_project.GetProperty(_entity, "IsSpaceClaimGeometry");
            }
        }




        public  bool IsModelerModeEnabled  {
            get {
                return (bool)_project.GetProperty(_entity, "IsModelerModeEnabled");
            }
        }




        public  bool trackNonParametricChange  {
            get {
                return (bool)_project.GetProperty(_entity, "trackNonParametricChange");
            }
        }




        public  object DesignPointAGDBFileStalenessStatus  {
            get {
                return _project.GetProperty(_entity, "DesignPointAGDBFileStalenessStatus");
            }
        }




        public  DataReference previousDesignPointDataRefForDesignPointChangedEvent  {
            get {
                return (DataReference)_project.GetProperty(_entity, "previousDesignPointDataRefForDesignPointChangedEvent");
            }
        }




        public  bool AreParametersOutOfDate  {
            get {
                return (bool)_project.GetProperty(_entity, "AreParametersOutOfDate");
            }
        }




        public  string FilePathInDM  {
            get {
                return (string)_project.GetProperty(_entity, "FilePathInDM");
            }
        }




        public  string FilePathAfterRepair  {
            get {
                return (string)_project.GetProperty(_entity, "FilePathAfterRepair");
            }
        }




        public  bool IsFileRepaired  {
            get {
                return (bool)_project.GetProperty(_entity, "IsFileRepaired");
            }
        }




        public  string CadSourceType  {
            get {
                return (string)_project.GetProperty(_entity, "CadSourceType");
            }
        }

        #region Static Property Accessors


        public static string Get_geometryFileRelativePath(DataReference entity, IReadDataModel project) {
            return new GeometryDataObjectEntityReader(entity, project)._geometryFileRelativePath;
        }


        public static void Set_geometryFileRelativePath(DataReference entity, string _geometryFileRelativePath, Project project) {
            new GeometryDataObjectEntityWriter(entity, project)._geometryFileRelativePath = _geometryFileRelativePath;
        }




        public static string Get_geometryTeamcenterConnection(DataReference entity, IReadDataModel project) {
            return new GeometryDataObjectEntityReader(entity, project)._geometryTeamcenterConnection;
        }


        public static void Set_geometryTeamcenterConnection(DataReference entity, string _geometryTeamcenterConnection, Project project) {
            new GeometryDataObjectEntityWriter(entity, project)._geometryTeamcenterConnection = _geometryTeamcenterConnection;
        }




        public static string Get_geometryPlugInName(DataReference entity, IReadDataModel project) {
            return new GeometryDataObjectEntityReader(entity, project)._geometryPlugInName;
        }


        public static void Set_geometryPlugInName(DataReference entity, string _geometryPlugInName, Project project) {
            new GeometryDataObjectEntityWriter(entity, project)._geometryPlugInName = _geometryPlugInName;
        }




        public static DataReference GetGeomFileReference(DataReference entity, IReadDataModel project) {
            return new GeometryDataObjectEntityReader(entity, project).GeomFileReference;
        }


        public static void SetGeomFileReference(DataReference entity, DataReference GeomFileReference, Project project) {
            new GeometryDataObjectEntityWriter(entity, project).GeomFileReference = GeomFileReference;
        }




        public static DataReference GetGeomRepositoryFileReference(DataReference entity, IReadDataModel project) {
            return new GeometryDataObjectEntityReader(entity, project).GeomRepositoryFileReference;
        }


        public static void SetGeomRepositoryFileReference(DataReference entity, DataReference GeomRepositoryFileReference, Project project) {
            new GeometryDataObjectEntityWriter(entity, project).GeomRepositoryFileReference = GeomRepositoryFileReference;
        }




        public static bool GetGeometryImportAttachFileViaTemp(DataReference entity, IReadDataModel project) {
            return new GeometryDataObjectEntityReader(entity, project).GeometryImportAttachFileViaTemp;
        }


        public static void SetGeometryImportAttachFileViaTemp(DataReference entity, bool GeometryImportAttachFileViaTemp, Project project) {
            new GeometryDataObjectEntityWriter(entity, project).GeometryImportAttachFileViaTemp = GeometryImportAttachFileViaTemp;
        }




        public static string GetGuid(DataReference entity, IReadDataModel project) {
            return new GeometryDataObjectEntityReader(entity, project).Guid;
        }


        public static void SetGuid(DataReference entity, string Guid, Project project) {
            new GeometryDataObjectEntityWriter(entity, project).Guid = Guid;
        }




        public static int GetObjectState(DataReference entity, IReadDataModel project) {
            return new GeometryDataObjectEntityReader(entity, project).ObjectState;
        }


        public static void SetObjectState(DataReference entity, int ObjectState, Project project) {
            new GeometryDataObjectEntityWriter(entity, project).ObjectState = ObjectState;
        }




        public static int GetObjectStateAtLastSave(DataReference entity, IReadDataModel project) {
            return new GeometryDataObjectEntityReader(entity, project).ObjectStateAtLastSave;
        }


        public static void SetObjectStateAtLastSave(DataReference entity, int ObjectStateAtLastSave, Project project) {
            new GeometryDataObjectEntityWriter(entity, project).ObjectStateAtLastSave = ObjectStateAtLastSave;
        }




        public static bool GetIsGeneratingModel(DataReference entity, IReadDataModel project) {
            return new GeometryDataObjectEntityReader(entity, project).IsGeneratingModel;
        }

        public static void SetIsGeneratingModel(DataReference entity, bool IsGeneratingModel, Project project) {
            new GeometryDataObjectEntityWriter(entity, project).IsGeneratingModel = IsGeneratingModel;
        }




        public static bool GetParameterExist(DataReference entity, IReadDataModel project) {
            return new GeometryDataObjectEntityReader(entity, project).ParameterExist;
        }

        public static void SetParameterExist(DataReference entity, bool ParameterExist, Project project) {
            new GeometryDataObjectEntityWriter(entity, project).ParameterExist = ParameterExist;
        }




        public static object GetUpstreamConnections(DataReference entity, IReadDataModel project) {
            return new GeometryDataObjectEntityReader(entity, project).UpstreamConnections;
        }

        public static void SetUpstreamConnections(DataReference entity, object UpstreamConnections, Project project) {
            new GeometryDataObjectEntityWriter(entity, project).UpstreamConnections = UpstreamConnections;
        }




        public static Dictionary<DataReference, string> GetImportedFeatures(DataReference entity, IReadDataModel project) {
            return new GeometryDataObjectEntityReader(entity, project).ImportedFeatures;
        }

        public static void SetImportedFeatures(DataReference entity, Dictionary<DataReference, string> ImportedFeatures, Project project) {
            new GeometryDataObjectEntityWriter(entity, project).ImportedFeatures = ImportedFeatures;
        }




        public static bool GetIsSpaceClaimGeometry(DataReference entity, IReadDataModel project) {
            return new GeometryDataObjectEntityReader(entity, project).IsSpaceClaimGeometry;
        }

        public static void SetIsSpaceClaimGeometry(DataReference entity, bool IsSpaceClaimGeometry, Project project) {
            new GeometryDataObjectEntityWriter(entity, project).IsSpaceClaimGeometry = IsSpaceClaimGeometry;
        }




        public static bool GetIsModelerModeEnabled(DataReference entity, IReadDataModel project) {
            return new GeometryDataObjectEntityReader(entity, project).IsModelerModeEnabled;
        }

        public static void SetIsModelerModeEnabled(DataReference entity, bool IsModelerModeEnabled, Project project) {
            new GeometryDataObjectEntityWriter(entity, project).IsModelerModeEnabled = IsModelerModeEnabled;
        }




        public static bool GettrackNonParametricChange(DataReference entity, IReadDataModel project) {
            return new GeometryDataObjectEntityReader(entity, project).trackNonParametricChange;
        }

        public static void SettrackNonParametricChange(DataReference entity, bool trackNonParametricChange, Project project) {
            new GeometryDataObjectEntityWriter(entity, project).trackNonParametricChange = trackNonParametricChange;
        }




        public static object GetDesignPointAGDBFileStalenessStatus(DataReference entity, IReadDataModel project) {
            return new GeometryDataObjectEntityReader(entity, project).DesignPointAGDBFileStalenessStatus;
        }

        public static void SetDesignPointAGDBFileStalenessStatus(DataReference entity, object DesignPointAGDBFileStalenessStatus, Project project) {
            new GeometryDataObjectEntityWriter(entity, project).DesignPointAGDBFileStalenessStatus = DesignPointAGDBFileStalenessStatus;
        }




        public static DataReference GetpreviousDesignPointDataRefForDesignPointChangedEvent(DataReference entity, IReadDataModel project) {
            return new GeometryDataObjectEntityReader(entity, project).previousDesignPointDataRefForDesignPointChangedEvent;
        }

        public static void SetpreviousDesignPointDataRefForDesignPointChangedEvent(DataReference entity, DataReference previousDesignPointDataRefForDesignPointChangedEvent, Project project) {
            new GeometryDataObjectEntityWriter(entity, project).previousDesignPointDataRefForDesignPointChangedEvent = previousDesignPointDataRefForDesignPointChangedEvent;
        }




        public static bool GetAreParametersOutOfDate(DataReference entity, IReadDataModel project) {
            return new GeometryDataObjectEntityReader(entity, project).AreParametersOutOfDate;
        }

        public static void SetAreParametersOutOfDate(DataReference entity, bool AreParametersOutOfDate, Project project) {
            new GeometryDataObjectEntityWriter(entity, project).AreParametersOutOfDate = AreParametersOutOfDate;
        }




        public static string GetFilePathInDM(DataReference entity, IReadDataModel project) {
            return new GeometryDataObjectEntityReader(entity, project).FilePathInDM;
        }

        public static void SetFilePathInDM(DataReference entity, string FilePathInDM, Project project) {
            new GeometryDataObjectEntityWriter(entity, project).FilePathInDM = FilePathInDM;
        }




        public static string GetFilePathAfterRepair(DataReference entity, IReadDataModel project) {
            return new GeometryDataObjectEntityReader(entity, project).FilePathAfterRepair;
        }

        public static void SetFilePathAfterRepair(DataReference entity, string FilePathAfterRepair, Project project) {
            new GeometryDataObjectEntityWriter(entity, project).FilePathAfterRepair = FilePathAfterRepair;
        }




        public static bool GetIsFileRepaired(DataReference entity, IReadDataModel project) {
            return new GeometryDataObjectEntityReader(entity, project).IsFileRepaired;
        }

        public static void SetIsFileRepaired(DataReference entity, bool IsFileRepaired, Project project) {
            new GeometryDataObjectEntityWriter(entity, project).IsFileRepaired = IsFileRepaired;
        }




        public static string GetCadSourceType(DataReference entity, IReadDataModel project) {
            return new GeometryDataObjectEntityReader(entity, project).CadSourceType;
        }

        public static void SetCadSourceType(DataReference entity, string CadSourceType, Project project) {
            new GeometryDataObjectEntityWriter(entity, project).CadSourceType = CadSourceType;
        }

        #endregion
    }

}
#endregion
