namespace Melmedex.Meshing.Core.DataModel
  {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    #nullable enable
    public class MeshingGeneratedMeshOutputProviderEntityWriter : MeshingGeneratedMeshOutputProviderEntityReader
    {
      private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
      /// <param name="entityReference">
      /// The <see cref="DataReference" /> referencing an entity in the <paramref name="project" />.
      /// </param>
      /// <param name="project">The project system containing <paramref name="entityReference" />.</param>
      /// <exception cref="ArgumentException">Thrown if <paramref name="entityReference" /> does not reference an entity of type MeshingGeneratedMeshOutputProvider.</exception>
      public MeshingGeneratedMeshOutputProviderEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : base(entityReference, project)
      {
        _project = project;
      }
      
      public new int VersionNumber
      {
        get => base.VersionNumber;
        set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object?>()
        {
          { "VersionNumber", value },
        });
      }
      
      public new Melmedex.Core.DataModel.DataReference PMDBFile
      {
        get => base.PMDBFile;
        set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object?>()
        {
          { "PMDBFile", value },
        });
      }
      
      public new Melmedex.Core.DataModel.DataReference ACMOFile
      {
        get => base.ACMOFile;
        set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object?>()
        {
          { "ACMOFile", value },
        });
      }
      
      public new Melmedex.Core.DataModel.DataReference Mechdb
      {
        get => base.Mechdb;
        set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object?>()
        {
          { "Mechdb", value },
        });
      }
      
      public new string UnitSystem
      {
        get => base.UnitSystem;
        set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object?>()
        {
          { "UnitSystem", value },
        });
      }
    }
}
