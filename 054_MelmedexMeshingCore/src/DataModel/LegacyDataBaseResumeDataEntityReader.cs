namespace Melmedex.Meshing.Core.DataModel
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System.CodeDom.Compiler;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class LegacyDataBaseResumeDataEntityReader
    {
        public const string TypeString = "LegacyDataBaseResumeData";

        /// <summary>
        /// The entity data reference.
        /// </summary>
        protected readonly DataReference _entity;

        private readonly IReadDataModel _project;

        public LegacyDataBaseResumeDataEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new System.ArgumentException("Expected entity of type LegacyDataBaseResumeData, got " + entityReference.Type, "entityReference");
            }

            _entity = entityReference;
            _project = project;
        }

        public System.Collections.Generic.Dictionary<string, string> NameDictionary => (System.Collections.Generic.Dictionary<string, string>)_project.GetProperty(_entity, "NameDictionary");

        public System.Collections.Generic.List<DataReference> createdMasterSystems => (System.Collections.Generic.List<DataReference>)_project.GetProperty(_entity, "createdMasterSystems");

        public System.Collections.Generic.List<DataReference> createdSlaveSystems => (System.Collections.Generic.List<DataReference>)_project.GetProperty(_entity, "createdSlaveSystems");

        public System.Collections.Generic.List<DataContainerReference> processedContainers => (System.Collections.Generic.List<DataContainerReference>)_project.GetProperty(_entity, "processedContainers");
    }
}
