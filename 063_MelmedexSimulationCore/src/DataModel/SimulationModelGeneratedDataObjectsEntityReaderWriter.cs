using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Simulation.Core.DataModel
{
  [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
  public class SimulationModelGeneratedMeshDataObjectEntityReader
  {
    public const string TypeString = "SimulationModelGeneratedMeshDataObject";
    protected readonly DataReference _entity;
    private readonly IReadDataModel _project;

    public SimulationModelGeneratedMeshDataObjectEntityReader(DataReference entityReference,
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
    public int VersionNumber
    {
       get 
       {
           return ((int)(_project.GetProperty(_entity, "VersionNumber")));
       }
    }
    /// <summary>
    /// File corresponding to the mesh and its associated data for simulation data
    /// </summary>
    public DataReference TransferFile
    {
       get 
       {
           return ((DataReference)(_project.GetProperty(_entity, "TransferFile")));
           
       }
    }
    public object TransferFiles
    {
       get
       {
          return _project.GetProperty(_entity, "TransferFiles");
       }
    }
    public string UnitSystem
    {
       get
       {
          return ((string)(_project.GetProperty(_entity, "UnitSystem")));
       }
    }
    /// <summary>
    /// True if we can validate against part_changed and external_data_changed
    /// </summary>
    public bool AllowMeshing
    {
       get
       {
          return ((bool)(_project.GetProperty(_entity, "AllowMeshing")));
       }
    }
    /// <summary>
    /// True if live mesh is uptodate
    /// </summary>
    public bool UptoDate
    {
       get
       {
          return ((bool)(_project.GetProperty(_entity, "UptoDate")));
       }
    }

    public static int GetVersionNumber(DataReference entity, IReadDataModel project)
    {
      return new SimulationModelGeneratedMeshDataObjectEntityReader(entity, project).VersionNumber;
    }

    public static void SetVersionNumber(DataReference entity, int VersionNumber, Project project)
    {
      new SimulationModelGeneratedMeshDataObjectEntityWriter(entity, project).VersionNumber = VersionNumber;
    }

    public static DataReference GetTransferFile(DataReference entity, IReadDataModel project)
    {
      return new SimulationModelGeneratedMeshDataObjectEntityReader(entity, project).TransferFile;
    }

    public static void SetTransferFile(DataReference entity, DataReference TransferFile, Project project)
    {
      new SimulationModelGeneratedMeshDataObjectEntityWriter(entity, project).TransferFile = TransferFile;
    }

    public static object GetTransferFiles(DataReference entity, IReadDataModel project)
    {
      return new SimulationModelGeneratedMeshDataObjectEntityReader(entity, project).TransferFiles;
    }

    public static void SetTransferFiles(DataReference entity, object TransferFiles, Project project)
    {
      new SimulationModelGeneratedMeshDataObjectEntityWriter(entity, project).TransferFiles = TransferFiles;
    }

    public static string GetUnitSystem(DataReference entity, IReadDataModel project)
    {
      return new SimulationModelGeneratedMeshDataObjectEntityReader(entity, project).UnitSystem;
    }

    public static void SetUnitSystem(DataReference entity, string UnitSystem, Project project)
    {
      new SimulationModelGeneratedMeshDataObjectEntityWriter(entity, project).UnitSystem = UnitSystem;
    }

    public static bool GetAllowMeshing(DataReference entity, IReadDataModel project)
    {
      return new SimulationModelGeneratedMeshDataObjectEntityReader(entity, project).AllowMeshing;
    }

    public static void SetAllowMeshing(DataReference entity, bool AllowMeshing, Project project)
    {
      new SimulationModelGeneratedMeshDataObjectEntityWriter(entity, project).AllowMeshing = AllowMeshing;
    }

    public static bool GetUptoDate(DataReference entity, IReadDataModel project)
    {
      return new SimulationModelGeneratedMeshDataObjectEntityReader(entity, project).UptoDate;
    }

    public static void SetUptoDate(DataReference entity, bool UptoDate, Project project)
    {
      new SimulationModelGeneratedMeshDataObjectEntityWriter(entity, project).UptoDate = UptoDate;
    }

  }
  
  [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
  public class SimulationModelGeneratedMeshDataObjectEntityWriter : SimulationModelGeneratedMeshDataObjectEntityReader
  {
    private readonly Project _project;

    public SimulationModelGeneratedMeshDataObjectEntityWriter(DataReference entityReference,
                                     Project project)
    	: base(entityReference, project)
    {
      _project = project;
    }

    new public int VersionNumber
    {
       get 
       {
           return base.VersionNumber;
       }
       set 
       {
           _project.SetProperties(_entity, new Dictionary<string, object> { { "VersionNumber", value } });
       }
    }
    /// <summary>
    /// File corresponding to the mesh and its associated data for simulation data
    /// </summary>
    new public DataReference TransferFile
    {
       get 
       {
           return base.TransferFile;
       }
       set 
       {
           _project.SetProperties(_entity, new Dictionary<string, object> { { "TransferFile", value } });
       }
    }
    new public object TransferFiles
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
    new public string UnitSystem
    {
       get 
       {
          return base.UnitSystem;
       }
       set 
       {
           _project.SetProperties(_entity, new Dictionary<string, object> { { "UnitSystem", value } });
       }
    }
    /// <summary>
    /// True if we can validate against part_changed and external_data_changed
    /// </summary>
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
    /// <summary>
    /// True if live mesh is uptodate
    /// </summary>
    new public bool UptoDate
    {
       get 
       {
          return base.UptoDate;
       }
       set 
       {
           _project.SetProperties(_entity, new Dictionary<string, object> { { "UptoDate", value } });
       }
    }
  }
  
  [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
  public class SimulationModelGeneratedPMDBDataObjectEntityReader
  {
    public const string TypeString = "SimulationModelGeneratedPMDBDataObject";
    protected readonly DataReference _entity;
    private readonly IReadDataModel _project;

    public SimulationModelGeneratedPMDBDataObjectEntityReader(DataReference entityReference,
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
    public int VersionNumber
    {
       get 
       {
           return ((int)(_project.GetProperty(_entity, "VersionNumber")));
       }
    }
    /// <summary>
    /// File corresponding to the mesh and its associated data for simulation data
    /// </summary>
    public DataReference TransferFile
    {
       get 
       {
           return ((DataReference)(_project.GetProperty(_entity, "TransferFile")));
           
       }
    }


    public static int GetVersionNumber(DataReference entity, IReadDataModel project)
    {
      return new SimulationModelGeneratedPMDBDataObjectEntityReader(entity, project).VersionNumber;
    }

    public static void SetVersionNumber(DataReference entity, int VersionNumber, Project project)
    {
      new SimulationModelGeneratedPMDBDataObjectEntityWriter(entity, project).VersionNumber = VersionNumber;
    }

    public static DataReference GetTransferFile(DataReference entity, IReadDataModel project)
    {
      return new SimulationModelGeneratedPMDBDataObjectEntityReader(entity, project).TransferFile;
    }

    public static void SetTransferFile(DataReference entity, DataReference TransferFile, Project project)
    {
      new SimulationModelGeneratedPMDBDataObjectEntityWriter(entity, project).TransferFile = TransferFile;
    }

  }
  
  [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
  public class SimulationModelGeneratedPMDBDataObjectEntityWriter : SimulationModelGeneratedPMDBDataObjectEntityReader
  {
    private readonly Project _project;

    public SimulationModelGeneratedPMDBDataObjectEntityWriter(DataReference entityReference,
                                     Project project)
    	: base(entityReference, project)
    {
      _project = project;
    }

    new public int VersionNumber
    {
       get 
       {
           return base.VersionNumber;
       }
       set 
       {
           _project.SetProperties(_entity, new Dictionary<string, object> { { "VersionNumber", value } });
       }
    }
    /// <summary>
    /// File corresponding to the mesh and its associated data for simulation data
    /// </summary>
    new public DataReference TransferFile
    {
       get 
       {
           return base.TransferFile;
       }
       set 
       {
           _project.SetProperties(_entity, new Dictionary<string, object> { { "TransferFile", value } });
       }
    }
  }
}
