namespace Melmedex.Meshing.Core.DataModel
  {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    #nullable enable
    public class MeshingMeshDataObjectEntityWriter : MeshingMeshDataObjectEntityReader
    {
      private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
      public MeshingMeshDataObjectEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : base(entityReference, project)
      {
        _project = project;
      }
  
      public new string Caption
      {
        get => base.Caption;
        set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object?>()
        {
          { "Caption", value },
        });
      }
  
      public new int MeshId
      {
        get => base.MeshId;
        set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object?>()
        {
          { "MeshId", value },
        });
      }
  
    }
}
