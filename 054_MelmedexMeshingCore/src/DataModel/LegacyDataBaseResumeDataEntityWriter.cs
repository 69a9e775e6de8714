namespace Melmedex.Meshing.Core.DataModel
  {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    #nullable enable
    public class LegacyDataBaseResumeDataEntityWriter : LegacyDataBaseResumeDataEntityReader
    {
      private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
      #nullable disable
      public LegacyDataBaseResumeDataEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : base(entityReference, project)
      {
        _project = project;
      }
      #nullable enable
      
      public new System.Collections.Generic.Dictionary<string, string> NameDictionary
      {
        get => base.NameDictionary;
        set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object?>()
        {
          { "NameDictionary", value },
        });
      }
      
      public new System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> createdMasterSystems
      {
        get => base.createdMasterSystems;
        set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object?>()
        {
          { "createdMasterSystems", value },
        });
      }
      
      public new System.Collections.Generic.List<Melmedex.Core.DataModel.DataReference> createdSlaveSystems
      {
        get => base.createdSlaveSystems;
        set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object?>()
        {
          { "createdSlaveSystems", value },
        });
      }
      
      public new System.Collections.Generic.List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> processedContainers
      {
        get => base.processedContainers;
        set => _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object?>()
        {
          { "processedContainers", value },
        });
      }
      
    }
}
