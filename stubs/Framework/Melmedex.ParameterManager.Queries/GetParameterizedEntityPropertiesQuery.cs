// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Queries
{
    /// <summary>The entity of a container (of any container where none is given) a parameter is defined on, with the property it exposes.</summary>
    [Query("GetParameterizedEntityProperties", Namespace = "Parameters")]
    public partial class GetParameterizedEntityPropertiesQuery : IQuery
    {
        [Parameter]
        public DataReference Parameter;

        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<ParameterizedEntityPropertiesCollection> Properties;

        public void Execute(IQueryContext context)
        {
            ParameterEntity parameter = context.Project.Bind<ParameterEntity>(Parameter);
            ParameterizedEntityPropertiesCollection properties = new ParameterizedEntityPropertiesCollection();
            if (parameter.Entity != null && (Container == null || Container.Equals(parameter.Entity.Container)))
                properties.Add(parameter.Entity, new List<string> { parameter.Property });
            Output.SetIfNotNull(Properties, properties);
        }

        public static ParameterizedEntityPropertiesCollection InvokeAndWait(IQueryContext context, DataReference Parameter, DataContainerReference Container)
        {
            GetParameterizedEntityPropertiesQuery query = new GetParameterizedEntityPropertiesQuery { Parameter = Parameter, Container = Container, Properties = new Output<ParameterizedEntityPropertiesCollection>() };
            context.InvokeAsync(query).Wait();
            return query.Properties.Get();
        }
    }
}
