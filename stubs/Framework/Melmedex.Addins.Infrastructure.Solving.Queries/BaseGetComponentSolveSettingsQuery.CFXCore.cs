// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.Solving.Queries
{
    public abstract partial class BaseGetComponentSolveSettingsQuery
    {
        public static DataReference GetComponentSolveSettingsDataReference(IQueryContext context, DataContainerReference container)
        {
            return context.Project.GetDataReferencesByType(container, "ComponentSolveSettingsForAddin").FirstOrDefault();
        }
    }

    public abstract partial class BaseGetComponentSettingsForRsmDpUpdateQuery
    {
        public static DataReference GetComponentSettingsForRsmDpUpdateDataReference(IQueryContext context, DataContainerReference container)
        {
            return context.Project.GetDataReferencesByType(container, "ExtendedComponentSettingsForRsmDpUpdate").FirstOrDefault();
        }

        public static DataObject GetComponentSettingsForRsmDpUpdateFromContainer(DataObjectContainer container)
        {
            return container.GetAllDataObjects().FirstOrDefault(d => d.EntityType == "ExtendedComponentSettingsForRsmDpUpdate");
        }
    }

    public abstract partial class BaseGetExpertPropertiesQuery
    {
        public static DataReference GetExpertPropertiesDataReference(IQueryContext context, DataContainerReference container)
        {
            return context.Project.GetDataReferencesByType(container, "ExpertProperties").FirstOrDefault();
        }

        public static DataObject GetExpertPropertiesFromContainer(DataObjectContainer container)
        {
            return container.GetAllDataObjects().FirstOrDefault(d => d.EntityType == "ExpertProperties");
        }
    }
}
