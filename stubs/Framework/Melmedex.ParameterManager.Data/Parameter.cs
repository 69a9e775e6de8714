// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Framework;

namespace Melmedex.ParameterManager.Data
{
    /// <summary>
    /// A project parameter, kept in the project's parameter container and bound to entity
    /// properties. An input parameter holds its own value (the bound property's value when it was
    /// created); an output parameter shows the value of the property it is bound to.
    /// </summary>
    [DataEntity("Parameter")]
    public partial class Parameter : DataObject
    {
        public const string ContainerType = "ParameterManager";

        private object value;

        public Parameter(string name, DataObjectContainer container) : base(name, container) { }

        public List<KeyValuePair<DataReference, string>> Bindings { get; } = new List<KeyValuePair<DataReference, string>>();

        [Spec]
        public string DisplayText { get; set; }

        [Spec]
        public ParameterUsage Usage { get; set; }

        [Spec]
        public object Value
        {
            get
            {
                if (Usage == ParameterUsage.Output && Bindings.Count > 0)
                    return Session.Current.Project.GetProperty(Bindings[0].Key, Bindings[0].Value);
                return value;
            }
            set { this.value = value; }
        }

        /// <summary>The project's parameter container; the first use adds it.</summary>
        public static DataObjectContainer GetContainer(IQueryContext context)
        {
            var reference = context.Project.GetContainersByType(ContainerType).FirstOrDefault();
            if (reference == null)
                reference = context.Project.AddContainer(new DataObjectContainer(ContainerType), "Parameters", ContainerType);
            return (DataObjectContainer)context.Project.GetContainerObject(reference, ContainerType);
        }

        public static IEnumerable<Parameter> All(IQueryContext context)
        {
            return GetContainer(context).GetDataObjectsByType<Parameter>();
        }
    }
}
