namespace Melmedex.Meshing.Core.DataModel
  {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    #nullable enable
    public class MeshingMeshDataObjectEntityReader
    {
      public const string TypeString = "MeshingMeshDataObject";
  
  
      protected readonly Melmedex.Core.DataModel.DataReference _entity;
      private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
  
      
      public MeshingMeshDataObjectEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
      {
        if (entityReference.Type != TypeString)
          throw new System.ArgumentException("Expected entity of type MeshingMeshDataObject, got " + entityReference.Type, @"entityReference");
        _entity = entityReference;
        _project = project;
      }
  
  
      public string Caption => (string)_project.GetProperty(_entity, "Caption");
  
  
      public int MeshId => (int)_project.GetProperty(_entity, "MeshId");
  
  
      /// <summary>
      /// Returns the Caption of <paramref name="entity"/>.
      /// </summary>
      public static string GetCaption(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
      {
        return new MeshingMeshDataObjectEntityReader(entity, project).Caption;
      }
  
      /// <summary>
      /// Sets the Caption of <paramref name="entity"/> to <paramref name="Caption"/>.
      /// </summary>
      public static void SetCaption(Melmedex.Core.DataModel.DataReference entity, string Caption, Melmedex.Core.DataModel.ProjectSystem.Project project)
      {
        new MeshingMeshDataObjectEntityWriter(entity, project).Caption = Caption;
      }
  
      /// <summary>
      /// Returns the MeshId of <paramref name="entity"/>.
      /// </summary>
      public static int GetMeshId(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
      {
        return new MeshingMeshDataObjectEntityReader(entity, project).MeshId;
      }
  
      /// <summary>
      /// Sets the MeshId of <paramref name="entity"/> to <paramref name="MeshId"/>.
      /// </summary>
      public static void SetMeshId(Melmedex.Core.DataModel.DataReference entity, int MeshId, Melmedex.Core.DataModel.ProjectSystem.Project project)
      {
        new MeshingMeshDataObjectEntityWriter(entity, project).MeshId = MeshId;
      }
    }
}
