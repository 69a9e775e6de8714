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
            : base(NextName(container), container)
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

        /// <summary>The host names its parameters P1, P2, ... in the order they are made (017 reads a parameter's name as
        /// its id, which its CSV files name, e.g. "P1"); the user's name is the description.</summary>
        private static string NextName(DataObjectContainer container)
        {
            int last = 0;
            foreach (ParameterEntity parameter in container.GetDataObjectsByType<ParameterEntity>())
            {
                int number;
                if (parameter.Name.StartsWith("P") && int.TryParse(parameter.Name.Substring(1), out number) && number > last) last = number;
            }
            return "P" + (last + 1);
        }

        public static DataObjectContainer Parameters(Project project)
        {
            return (DataObjectContainer)project.GetContainerObject(project.GetStaticContainer("Parameters"), "parameters");
        }
    }
}
