// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.DataSpecs
{
    public partial class DataReferenceSpec
    {
        /// <summary>The data reference that a persisted reference string (DataReference.ToString) names, or null.</summary>
        public object ConvertToImplementationType(string value, IExecutionContext context)
        {
            return context.Project.GetContainers().SelectMany(c => context.Project.GetAllDataReferences(c))
                .FirstOrDefault(r => r.ToString() == value);
        }
    }
}
