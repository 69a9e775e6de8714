// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Queries
{
    /// <summary>The parameters bound to an entity property.</summary>
    public static partial class GetParametersForEntityPropertyQuery
    {
        public static DataReferenceSet InvokeAndWait(IQueryContext context, DataReference entity, string propertyName)
        {
            return new DataReferenceSet(Parameter.All(context)
                .Where(p => p.Bindings.Any(b => b.Key.Equals(entity) && b.Value == propertyName))
                .Select(p => p.GetDataReference()));
        }
    }

    /// <summary>The parameters bound to properties of the container's entities.</summary>
    public static partial class GetAllParametersForContainerQuery
    {
        public static DataReferenceSet InvokeAndWait(IQueryContext context, DataContainerReference container)
        {
            return new DataReferenceSet(Parameter.All(context)
                .Where(p => p.Bindings.Any(b => b.Key.Container.Equals(container)))
                .Select(p => p.GetDataReference()));
        }
    }

    /// <summary>The entity properties a parameter is bound to, in the container if one is given.</summary>
    public static partial class GetParameterizedEntityPropertiesQuery
    {
        public static ParameterizedEntityPropertiesCollection InvokeAndWait(IQueryContext context, DataReference parameter, DataContainerReference container)
        {
            var result = new ParameterizedEntityPropertiesCollection();
            foreach (var binding in context.Project.Bind<Parameter>(parameter).Bindings)
            {
                if (container != null && !binding.Key.Container.Equals(container)) continue;
                if (!result.ContainsKey(binding.Key)) result[binding.Key] = new System.Collections.Generic.List<string>();
                result[binding.Key].Add(binding.Value);
            }
            return result;
        }
    }
}
