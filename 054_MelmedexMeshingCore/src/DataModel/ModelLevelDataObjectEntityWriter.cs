namespace Melmedex.Meshing.Core.DataModel
  {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    #nullable enable
    public class ModelLevelDataObjectEntityWriter : ModelLevelDataObjectEntityReader
    {
      private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
      #nullable disable
      public ModelLevelDataObjectEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : base(entityReference, project)
      {
        _project = project;
      }
      #nullable enable
      
      public new string Caption
      {
        get => base.Caption;
        set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object?>()
        {
          { "Caption", value },
        });
      }
      
      public new Melmedex.Core.DataModel.DataReference File
      {
        get => base.File;
        set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object?>()
        {
          { "File", value },
        });
      }
      
      public new Melmedex.Core.DataModel.DataReference MeshFile
      {
        get => base.MeshFile;
        set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object?>()
        {
          { "MeshFile", value },
        });
      }
      
      public new Melmedex.Core.DataModel.DataReference EdaFile
      {
        get => base.EdaFile;
        set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object?>()
        {
          { "EdaFile", value },
        });
      }
      
      public new int ModelId
      {
        get => base.ModelId;
        set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object?>()
        {
          { "ModelId", value },
        });
      }
      
      public new int PrototypeId
      {
        get => base.PrototypeId;
        set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object?>()
        {
          { "PrototypeId", value },
        });
      }
      
      public new string ModelHash
      {
        get => base.ModelHash;
        set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object?>()
        {
          { "ModelHash", value },
        });
      }
      
      public new string GeometryHash
      {
        get => base.GeometryHash;
        set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object?>()
        {
          { "GeometryHash", value },
        });
      }
      
      public new bool IsResetNotRequired
      {
        get => base.IsResetNotRequired;
        set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object?>()
        {
          { "IsResetNotRequired", value },
        });
      }
      
    }
}
