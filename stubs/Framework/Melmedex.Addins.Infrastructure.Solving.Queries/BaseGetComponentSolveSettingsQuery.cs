// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.JobManager.Data;

namespace Melmedex.Addins.Infrastructure.Solving.Queries
{
    /// <summary>Gives the solve settings entity of a component's container.</summary>
    public abstract partial class BaseGetComponentSolveSettingsQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container { get; set; }

        [Parameter(IsReturnValue = true)]
        public Output<DataReference> SolutionSettings { get; set; }

        public void Execute(IQueryContext context)
        {
            var container = (DataObjectContainer)context.Project.GetContainerObject(Container, "query");
            Output.SetIfNotNull(SolutionSettings, GetComponentSolveSettingsDataReference(context, container));
        }

        public static ComponentSolveSettingsEntity GetComponentSolveSettingsDataObject(IQueryContext context, DataObjectContainer container)
        {
            return container.GetDataObjectsByType<ComponentSolveSettingsEntity>().FirstOrDefault();
        }

        public static DataReference GetComponentSolveSettingsDataReference(IQueryContext context, DataObjectContainer container)
        {
            ComponentSolveSettingsEntity settings = GetComponentSolveSettingsDataObject(context, container);
            return settings == null ? null : settings.GetDataReference();
        }
    }

    /// <summary>Gives a container's settings entity for design point updates through the remote solve manager.</summary>
    public abstract partial class BaseGetComponentSettingsForRsmDpUpdateQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container { get; set; }

        [Parameter(IsReturnValue = true)]
        public Output<DataReference> Settings { get; set; }

        public void Execute(IQueryContext context)
        {
            var container = (DataObjectContainer)context.Project.GetContainerObject(Container, "query");
            Output.SetIfNotNull(Settings, GetComponentSettingsForRsmDpUpdateDataReference(context, container, "ExtendedComponentSettingsForRsmDpUpdate"));
        }

        public static DataReference GetComponentSettingsForRsmDpUpdateDataReference(IQueryContext context, DataObjectContainer container, string entityType)
        {
            return context.Project.GetDataReferencesByType(container.ContainerReference, entityType).FirstOrDefault();
        }
    }

    /// <summary>Gives a container's expert properties entity.</summary>
    public abstract partial class BaseGetExpertPropertiesQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container { get; set; }

        [Parameter(IsReturnValue = true)]
        public Output<DataReference> ExpertProperties { get; set; }

        public void Execute(IQueryContext context)
        {
            var container = (DataObjectContainer)context.Project.GetContainerObject(Container, "query");
            Output.SetIfNotNull(ExpertProperties, GetExpertPropertiesDataReference(context, container));
        }

        public static DataReference GetExpertPropertiesDataReference(IQueryContext context, DataObjectContainer container)
        {
            return context.Project.GetDataReferencesByType(container.ContainerReference, "ExpertProperties").FirstOrDefault();
        }
    }
}
