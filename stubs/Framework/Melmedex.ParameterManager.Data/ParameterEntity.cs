// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ParameterManager.Data
{
    /// <summary>A parameter: a property of an entity, exposed as an input or an output.</summary>
    [DataEntity("Parameter")]
    public partial class ParameterEntity : DataObject
    {
        public ParameterEntity(string description, DataReference entity, string property, bool isOutput, DataObjectContainer container)
            : base(description, container)
        {
            Description = description;
            Entity = entity;
            Property = property;
            IsOutput = isOutput;
        }

        [Spec]
        public string Description;

        [Spec]
        public DataReference Entity;

        [Spec]
        public string Property;

        [Spec]
        public bool IsOutput;

        public static DataObjectContainer Parameters(Project project)
        {
            return (DataObjectContainer)project.GetContainerObject(project.GetStaticContainer("Parameters"), "parameters");
        }
    }
}
