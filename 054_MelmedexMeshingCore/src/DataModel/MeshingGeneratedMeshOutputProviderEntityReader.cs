namespace Melmedex.Meshing.Core.DataModel
  {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    #nullable enable
    public class MeshingGeneratedMeshOutputProviderEntityReader
    {
      public const string TypeString = "MeshingGeneratedMeshOutputProvider";
  
  
      protected readonly Melmedex.Core.DataModel.DataReference _entity;
      private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
  
      /// <param name="entityReference">
      /// The <see cref="DataReference" /> referencing an entity in the <paramref name="project" />.
      /// </param>
      /// <param name="project">The project system containing <paramref name="entityReference" />.</param>
      /// <exception cref="ArgumentException">Thrown if <paramref name="entityReference" /> does not reference an entity of type MeshingGeneratedMeshOutputProvider.</exception>
      public MeshingGeneratedMeshOutputProviderEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
      {
        if (entityReference.Type != TypeString)
          throw new System.ArgumentException("Expected entity of type MeshingGeneratedMeshOutputProvider, got " + entityReference.Type, @"entityReference");
        _entity = entityReference;
        _project = project;
      }
      
      public int VersionNumber => (int)_project.GetProperty(_entity, "VersionNumber");
      
      public Melmedex.Core.DataModel.DataReference PMDBFile => (Melmedex.Core.DataModel.DataReference)_project.GetProperty(_entity, "PMDBFile");
      
      public Melmedex.Core.DataModel.DataReference ACMOFile => (Melmedex.Core.DataModel.DataReference)_project.GetProperty(_entity, "ACMOFile");
      
      public Melmedex.Core.DataModel.DataReference Mechdb => (Melmedex.Core.DataModel.DataReference)_project.GetProperty(_entity, "Mechdb");
      
      public string UnitSystem => (string)_project.GetProperty(_entity, "UnitSystem");
      
      
      /// <summary>
      /// Returns the VersionNumber of <paramref name="entity"/>.
      /// </summary>
      public static int GetVersionNumber(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
      {
        return new MeshingGeneratedMeshOutputProviderEntityReader(entity, project).VersionNumber;
      }
      
      /// <summary>
      /// Sets the VersionNumber of <paramref name="entity"/> to <paramref name="VersionNumber"/>.
      /// </summary>
      public static void SetVersionNumber(Melmedex.Core.DataModel.DataReference entity, int VersionNumber, Melmedex.Core.DataModel.ProjectSystem.Project project)
      {
        new MeshingGeneratedMeshOutputProviderEntityWriter(entity, project).VersionNumber = VersionNumber;
      }
      
      /// <summary>
      /// Returns the PMDBFile of <paramref name="entity"/>.
      /// </summary>
      public static Melmedex.Core.DataModel.DataReference GetPMDBFile(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
      {
        return new MeshingGeneratedMeshOutputProviderEntityReader(entity, project).PMDBFile;
      }
      
      /// <summary>
      /// Sets the PMDBFile of <paramref name="entity"/> to <paramref name="PMDBFile"/>.
      /// </summary>
      public static void SetPMDBFile(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference PMDBFile, Melmedex.Core.DataModel.ProjectSystem.Project project)
      {
        new MeshingGeneratedMeshOutputProviderEntityWriter(entity, project).PMDBFile = PMDBFile;
      }
      
      /// <summary>
      /// Returns the ACMOFile of <paramref name="entity"/>.
      /// </summary>
      public static Melmedex.Core.DataModel.DataReference GetACMOFile(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
      {
        return new MeshingGeneratedMeshOutputProviderEntityReader(entity, project).ACMOFile;
      }
      
      /// <summary>
      /// Sets the ACMOFile of <paramref name="entity"/> to <paramref name="ACMOFile"/>.
      /// </summary>
      public static void SetACMOFile(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference ACMOFile, Melmedex.Core.DataModel.ProjectSystem.Project project)
      {
        new MeshingGeneratedMeshOutputProviderEntityWriter(entity, project).ACMOFile = ACMOFile;
      }
      
      /// <summary>
      /// Returns the Mechdb of <paramref name="entity"/>.
      /// </summary>
      public static Melmedex.Core.DataModel.DataReference GetMechdb(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
      {
        return new MeshingGeneratedMeshOutputProviderEntityReader(entity, project).Mechdb;
      }
      
      /// <summary>
      /// Sets the Mechdb of <paramref name="entity"/> to <paramref name="Mechdb"/>.
      /// </summary>
      public static void SetMechdb(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference Mechdb, Melmedex.Core.DataModel.ProjectSystem.Project project)
      {
        new MeshingGeneratedMeshOutputProviderEntityWriter(entity, project).Mechdb = Mechdb;
      }
      
      public static string GetUnitSystem(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
      {
        return new MeshingGeneratedMeshOutputProviderEntityReader(entity, project).UnitSystem;
      }
      
      public static void SetUnitSystem(Melmedex.Core.DataModel.DataReference entity, string UnitSystem, Melmedex.Core.DataModel.ProjectSystem.Project project)
      {
        new MeshingGeneratedMeshOutputProviderEntityWriter(entity, project).UnitSystem = UnitSystem;
      }
    }
}
