using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Simulation.Core.DataModel
{
  [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
  public class ModelLevelDataObjectEntityReader
  {
    public const string TypeString = "ModelLevelDataObject";
    protected readonly DataReference _entity;
    private readonly IReadDataModel _project;

    public ModelLevelDataObjectEntityReader(DataReference entityReference,
                                     IReadDataModel project)
    {
      if (entityReference.Type != TypeString)
      {
        throw new ArgumentException("Expected entity of type " + TypeString +
                                    ", got " + entityReference.Type,
                                    nameof(entityReference));
      }
      _entity = entityReference;
      _project = project;
    }
    /// <summary>
    ///  Gets the entity caption.
    /// </summary>
    public string Caption
    {
       get 
       {
           return ((string)(_project.GetProperty(_entity, "Caption")));
       }
    }
    public DataReference File
    {
       get 
       {
           return ((DataReference)(_project.GetProperty(_entity, "File")));
           
       }
    }
    public DataReference MeshFile
    {
       get 
       {
           return ((DataReference)(_project.GetProperty(_entity, "MeshFile")));
           
       }
    }
    public DataReference EdaFile
    {
       get
       {
          return ((DataReference)(_project.GetProperty(_entity, "EdaFile")));
       }
    }
    public Dictionary<string, List<DataReference>> AcpRenumberingInformation
    {
       get
       {
          return ((Dictionary<string, List<DataReference>>)(_project.GetProperty(_entity, "AcpRenumberingInformation")));
       }
    }
    public Dictionary<string, string> ModelConversionAssociativityMap
    {
       get
       {
          return ((Dictionary<string, string>)(_project.GetProperty(_entity, "ModelConversionAssociativityMap")));
       }
    }
    /// <summary>
    /// preparing the ground for state-based logic
    /// </summary>
    public int ModelId
    {
       get
       {
          return ((int)(_project.GetProperty(_entity, "ModelId")));
       }
    }
    /// <summary>
    /// associativity
    /// </summary>
    public int PrototypeId
    {
       get
       {
          return ((int)(_project.GetProperty(_entity, "PrototypeId")));
       }
    }
    public string PrototypeUnitSystem
    {
       get
       {
          return ((string)(_project.GetProperty(_entity, "PrototypeUnitSystem")));
       }
    }
    /// <summary>
    /// @brief Hashed included valid instances in order to determine if dirty full model check is required
    /// @brief If there is an update on model we need to update model cache.
    /// </summary>
    public string ModelHash
    {
       get
       {
          return ((string)(_project.GetProperty(_entity, "ModelHash")));
       }
    }
    /// <summary>
    /// @brief Hashed included valid instances in order to determine if dirty geometry check is required
    /// @brief If there is only an update on model then, we need to get the data from model cache.
    /// @brief If there is an update on geometry check that instances hash and if there is an update on instances hash is required.
    /// </summary>
    public string GeometryHash
    {
       get
       {
          return ((string)(_project.GetProperty(_entity, "GeometryHash")));
       }
    }
    public bool IsResetNotRequired
    {
       get
       {
          return ((bool)(_project.GetProperty(_entity, "IsResetNotRequired")));
       }
    }
    public bool AllowMeshing
    {
       get
       {
          return ((bool)(_project.GetProperty(_entity, "AllowMeshing")));
       }
    }
    public Dictionary<string, Dictionary<DataContainerReference, List<DataReference>>> TransferFiles
    {
       get
       {
          return ((Dictionary<string, Dictionary<DataContainerReference, List<DataReference>>>)(_project.GetProperty(_entity, "TransferFiles")));
       }
    }
    /// <summary>
    /// Model Assembly SimulationEntity helps in the determination what kind of data is
    /// expected in the assembly and keeps track of downstream data consumption from
    /// upstream.
    /// This list would be cleared everytime the upstream of the model being assembled
    /// has a new valid and . Downstream instances would consume the data and remove the
    /// entry from the dictionary.
    /// For PrototypeModelData update would be in ScDataModelComponent as there is no
    /// assembly operation for StaticStructualPrototypeModel
    /// </summary>
    public Dictionary<string, Dictionary<DataContainerReference, Dictionary<string, DataReference>>> UnconsumedUpstreamDataForModelAssembly
    {
       get
       {
          return ((Dictionary<string, Dictionary<DataContainerReference, Dictionary<string, DataReference>>>)(_project.GetProperty(_entity, "UnconsumedUpstreamDataForModelAssembly")));
       }
    }

    public static string GetCaption(DataReference entity, IReadDataModel project)
    { 
      return new ModelLevelDataObjectEntityReader(entity, project).Caption;
    }

    public static void SetCaption(DataReference entity, string Caption, Project project)
    { 
      new ModelLevelDataObjectEntityWriter(entity, project).Caption = Caption;
    }

    public static DataReference GetFile(DataReference entity, IReadDataModel project)
    { 
      return new ModelLevelDataObjectEntityReader(entity, project).File;
    }

    public static void SetFile(DataReference entity, DataReference File, Project project)
    { 
      new ModelLevelDataObjectEntityWriter(entity, project).File = File;
    }

    public static DataReference GetMeshFile(DataReference entity, IReadDataModel project)
    { 
      return new ModelLevelDataObjectEntityReader(entity, project).MeshFile;
    }

    public static void SetMeshFile(DataReference entity, DataReference MeshFile, Project project)
    { 
      new ModelLevelDataObjectEntityWriter(entity, project).MeshFile = MeshFile;
    }


    public static DataReference GetEdaFile(DataReference entity, IReadDataModel project)
    {
      return new ModelLevelDataObjectEntityReader(entity, project).EdaFile;
    }

    public static void SetEdaFile(DataReference entity, DataReference EdaFile, Project project)
    {
      new ModelLevelDataObjectEntityWriter(entity, project).EdaFile = EdaFile;
    }

    public static Dictionary<string, List<DataReference>> GetAcpRenumberingInformation(DataReference entity, IReadDataModel project)
    {
      return new ModelLevelDataObjectEntityReader(entity, project).AcpRenumberingInformation;
    }

    public static void SetAcpRenumberingInformation(DataReference entity, Dictionary<string, List<DataReference>> AcpRenumberingInformation, Project project)
    {
      new ModelLevelDataObjectEntityWriter(entity, project).AcpRenumberingInformation = AcpRenumberingInformation;
    }



    public static Dictionary<string, string> GetModelConversionAssociativityMap(DataReference entity, IReadDataModel project)
    {
      return new ModelLevelDataObjectEntityReader(entity, project).ModelConversionAssociativityMap;
    }

    public static void SetModelConversionAssociativityMap(DataReference entity, Dictionary<string, string> ModelConversionAssociativityMap, Project project)
    {
      new ModelLevelDataObjectEntityWriter(entity, project).ModelConversionAssociativityMap = ModelConversionAssociativityMap;
    }



    public static int GetModelId(DataReference entity, IReadDataModel project)
    {
      return new ModelLevelDataObjectEntityReader(entity, project).ModelId;
    }

    public static void SetModelId(DataReference entity, int ModelId, Project project)
    {
      new ModelLevelDataObjectEntityWriter(entity, project).ModelId = ModelId;
    }



    public static int GetPrototypeId(DataReference entity, IReadDataModel project)
    {
      return new ModelLevelDataObjectEntityReader(entity, project).PrototypeId;
    }

    public static void SetPrototypeId(DataReference entity, int PrototypeId, Project project)
    {
      new ModelLevelDataObjectEntityWriter(entity, project).PrototypeId = PrototypeId;
    }

    public static string GetPrototypeUnitSystem(DataReference entity, IReadDataModel project)
    {
      return new ModelLevelDataObjectEntityReader(entity, project).PrototypeUnitSystem;
    }

    public static void SetPrototypeUnitSystem(DataReference entity, string PrototypeUnitSystem, Project project)
    {
      new ModelLevelDataObjectEntityWriter(entity, project).PrototypeUnitSystem = PrototypeUnitSystem;
    }

    public static string GetModelHash(DataReference entity, IReadDataModel project)
    {
      return new ModelLevelDataObjectEntityReader(entity, project).ModelHash;
    }

    public static void SetModelHash(DataReference entity, string ModelHash, Project project)
    {
      new ModelLevelDataObjectEntityWriter(entity, project).ModelHash = ModelHash;
    }


    public static string GetGeometryHash(DataReference entity, IReadDataModel project)
    {
      return new ModelLevelDataObjectEntityReader(entity, project).GeometryHash;
    }

    public static void SetGeometryHash(DataReference entity, string GeometryHash, Project project)
    {
      new ModelLevelDataObjectEntityWriter(entity, project).GeometryHash = GeometryHash;
    }

    public static bool GetIsResetNotRequired(DataReference entity, IReadDataModel project)
    {
      return new ModelLevelDataObjectEntityReader(entity, project).IsResetNotRequired;
    }

    public static void SetIsResetNotRequired(DataReference entity, bool IsResetNotRequired, Project project)
    {
      new ModelLevelDataObjectEntityWriter(entity, project).IsResetNotRequired = IsResetNotRequired;
    }



    public static bool GetAllowMeshing(DataReference entity, IReadDataModel project)
    {
      return new ModelLevelDataObjectEntityReader(entity, project).AllowMeshing;
    }

    public static void SetAllowMeshing(DataReference entity, bool AllowMeshing, Project project)
    {
      new ModelLevelDataObjectEntityWriter(entity, project).AllowMeshing = AllowMeshing;
    }

    public static Dictionary<string, Dictionary<DataContainerReference, List<DataReference>>> GetTransferFiles(DataReference entity, IReadDataModel project)
    {
      return new ModelLevelDataObjectEntityReader(entity, project).TransferFiles;
    }

    public static void SetTransferFiles(DataReference entity, Dictionary<string, Dictionary<DataContainerReference, List<DataReference>>> TransferFiles, Project project)
    {
      new ModelLevelDataObjectEntityWriter(entity, project).TransferFiles = TransferFiles;
    }

    public static Dictionary<string, Dictionary<DataContainerReference, Dictionary<string, DataReference>>> GetUnconsumedUpstreamDataForModelAssembly(DataReference entity, IReadDataModel project)
    {
      return new ModelLevelDataObjectEntityReader(entity, project).UnconsumedUpstreamDataForModelAssembly;
    }

    public static void SetUnconsumedUpstreamDataForModelAssembly(DataReference entity, Dictionary<string, Dictionary<DataContainerReference, Dictionary<string, DataReference>>> UnconsumedUpstreamDataForModelAssembly, Project project)
    {
      new ModelLevelDataObjectEntityWriter(entity, project).UnconsumedUpstreamDataForModelAssembly = UnconsumedUpstreamDataForModelAssembly;
    }

  }
  
  [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
  public class ModelLevelDataObjectEntityWriter : ModelLevelDataObjectEntityReader
  {
    private readonly Project _project;

    public ModelLevelDataObjectEntityWriter(DataReference entityReference,
                                     Project project)
    	: base(entityReference, project)
    {
      _project = project;
    }

    /// <summary>
    ///  Gets or sets the entity caption.
    /// </summary>
    new public string Caption
    {
       get 
       {
           return base.Caption;
       }
       set 
       {
           _project.SetProperties(_entity, new Dictionary<string, object> { { "Caption", value } });
       }
    }
    new public DataReference File
    {
       get 
       {
           return base.File;
       }
       set 
       {
           _project.SetProperties(_entity, new Dictionary<string, object> { { "File", value } });
       }
    }
    new public DataReference MeshFile
    {
       get 
       {
           return base.MeshFile;
       }
       set
       {
           _project.SetProperties(_entity, new Dictionary<string, object> { { "MeshFile", value } });
       }
    }

    new public DataReference EdaFile
    {
       get 
       {
          return base.EdaFile;
       }
       set
       {
         _project.SetProperties(_entity, new Dictionary<string, object> { { "EdaFile", value } });
       }
    }

    new public Dictionary<string, List<DataReference>> AcpRenumberingInformation
    {
       get 
       {
            return base.AcpRenumberingInformation;
       }
       set
       {
            _project.SetProperties(_entity, new Dictionary<string, object> { { "AcpRenumberingInformation", value } });
       }
    }

    new public Dictionary<string, string> ModelConversionAssociativityMap
    {
       get 
       {
          return base.ModelConversionAssociativityMap;
       }
       set
       {
         _project.SetProperties(_entity, new Dictionary<string, object> { { "ModelConversionAssociativityMap", value } });
       }
    }
    /// <summary>
    /// preparing the ground for state-based logic
    /// </summary>
    new public int ModelId
    {
       get 
       {
          return base.ModelId;
       }
       set 
       {
           _project.SetProperties(_entity, new Dictionary<string, object> { { "ModelId", value } });
       }
    }
    /// <summary>
    /// associativity
    /// </summary>
    new public int PrototypeId
    {
       get 
       {
          return base.PrototypeId;
       }
       set 
       {
           _project.SetProperties(_entity, new Dictionary<string, object> { { "PrototypeId", value } });
       }
    }
    new public string PrototypeUnitSystem
    {
       get 
       {
          return base.PrototypeUnitSystem;
       }
       set 
       {
           _project.SetProperties(_entity, new Dictionary<string, object> { { "PrototypeUnitSystem", value } });
       }
    }
    /// <summary>
    /// @brief Hashed included valid instances in order to determine if dirty full model check is required
    /// @brief If there is an update on model we need to update model cache.
    /// </summary>
    new public string ModelHash
    {
       get 
       {
          return base.ModelHash;
       }
       set 
       {
           _project.SetProperties(_entity, new Dictionary<string, object> { { "ModelHash", value } });
       }
    }
    /// <summary>
    /// @brief Hashed included valid instances in order to determine if dirty geometry check is required
    /// @brief If there is only an update on model then, we need to get the data from model cache.
    /// @brief If there is an update on geometry check that instances hash and if there is an update on instances hash is required.
    /// </summary>
    new public string GeometryHash
    {
       get 
       {
          return base.GeometryHash;
       }
       set 
       {
           _project.SetProperties(_entity, new Dictionary<string, object> { { "GeometryHash", value } });
       }
    }
    new public bool IsResetNotRequired
    {
       get 
       {
          return base.IsResetNotRequired;
       }
       set 
       {
           _project.SetProperties(_entity, new Dictionary<string, object> { { "IsResetNotRequired", value } });
       }
    }
    new public bool AllowMeshing
    {
       get 
       {
          return base.AllowMeshing;
       }
       set 
       {
           _project.SetProperties(_entity, new Dictionary<string, object> { { "AllowMeshing", value } });
       }
    }
    new public Dictionary<string, Dictionary<DataContainerReference, List<DataReference>>> TransferFiles
    {
       get 
       {
          return base.TransferFiles;
       }
       set 
       {
           _project.SetProperties(_entity, new Dictionary<string, object> { { "TransferFiles", value } });
       }
    }
    /// <summary>
    /// Model Assembly SimulationEntity helps in the determination what kind of data is
    /// expected in the assembly and keeps track of downstream data consumption from
    /// upstream.
    /// This list would be cleared everytime the upstream of the model being assembled
    /// has a new valid and . Downstream instances would consume the data and remove the
    /// entry from the dictionary.
    /// For PrototypeModelData update would be in ScDataModelComponent as there is no
    /// assembly operation for StaticStructualPrototypeModel
    /// </summary>
    new public Dictionary<string, Dictionary<DataContainerReference, Dictionary<string, DataReference>>> UnconsumedUpstreamDataForModelAssembly
    {
       get 
       {
          return base.UnconsumedUpstreamDataForModelAssembly;
       }
       set 
       {
           _project.SetProperties(_entity, new Dictionary<string, object> { { "UnconsumedUpstreamDataForModelAssembly", value } });
       }
    }
  }
}
