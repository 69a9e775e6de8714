namespace Melmedex.Meshing.Core.DataModel
  {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    #nullable enable
    public class GeneralMeshEntityWriter : GeneralMeshEntityReader
    {
      private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
      /// <param name="entityReference">
      /// The <see cref="DataReference" /> referencing an entity in the <paramref name="project" />.
      /// </param>
      /// <param name="project">The project system containing <paramref name="entityReference" />.</param>
      /// <exception cref="ArgumentException">Thrown if <paramref name="entityReference" /> does not reference an entity of type GeneralMesh.</exception>
      public GeneralMeshEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : base(entityReference, project)
      {
        _project = project;
      }
      
      public new Melmedex.Core.DataModel.DataReference TransferFile
      {
        get => base.TransferFile;
        set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object?>()
        {
          { "TransferFile", value },
        });
      }
    }
}
