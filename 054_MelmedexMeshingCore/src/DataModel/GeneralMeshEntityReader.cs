namespace Melmedex.Meshing.Core.DataModel
  {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    #nullable enable
    public class GeneralMeshEntityReader
    {
      public const string TypeString = "GeneralMesh";
  
  
      protected readonly Melmedex.Core.DataModel.DataReference _entity;
      private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
  
      /// <param name="entityReference">
      /// The <see cref="DataReference" /> referencing an entity in the <paramref name="project" />.
      /// </param>
      /// <param name="project">The project system containing <paramref name="entityReference" />.</param>
      /// <exception cref="ArgumentException">Thrown if <paramref name="entityReference" /> does not reference an entity of type GeneralMesh.</exception>
      public GeneralMeshEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
      {
        if (entityReference.Type != TypeString)
          throw new System.ArgumentException("Expected entity of type GeneralMesh, got " + entityReference.Type, @"entityReference");
        _entity = entityReference;
        _project = project;
      }
      
      public Melmedex.Core.DataModel.DataReference TransferFile => (Melmedex.Core.DataModel.DataReference)_project.GetProperty(_entity, "TransferFile");
      
      
      public static Melmedex.Core.DataModel.DataReference GetTransferFile(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
      {
        return new GeneralMeshEntityReader(entity, project).TransferFile;
      }
      
      public static void SetTransferFile(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference TransferFile, Melmedex.Core.DataModel.ProjectSystem.Project project)
      {
        new GeneralMeshEntityWriter(entity, project).TransferFile = TransferFile;
      }
    }
}
