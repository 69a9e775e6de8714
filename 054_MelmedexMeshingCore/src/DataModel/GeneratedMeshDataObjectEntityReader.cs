namespace Melmedex.Meshing.Core.DataModel
  {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    #nullable enable
    public class GeneratedMeshDataObjectEntityReader
    {
      public const string TypeString = "GeneratedMeshDataObject";
  
  
      protected readonly Melmedex.Core.DataModel.DataReference _entity;
      private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
  
      /// <param name="entityReference">
      /// The <see cref="DataReference" /> referencing an entity in the <paramref name="project" />.
      /// </param>
      /// <param name="project">The project system containing <paramref name="entityReference" />.</param>
      /// <exception cref="ArgumentException">Thrown if <paramref name="entityReference" /> does not reference an entity of type GeneratedMeshDataObject.</exception>
      public GeneratedMeshDataObjectEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
      {
        if (entityReference.Type != TypeString)
          throw new System.ArgumentException("Expected entity of type GeneratedMeshDataObject, got " + entityReference.Type, @"entityReference");
        _entity = entityReference;
        _project = project;
      }
    }
}
