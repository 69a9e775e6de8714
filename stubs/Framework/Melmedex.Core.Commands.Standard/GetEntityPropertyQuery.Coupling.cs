// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Commands.Standard
{
    public partial class GetEntityPropertyQuery
    {
        public static object InvokeAndWait(DataReference entity, string propertyName)
        {
            return InvokeAndWait(CurrentContext.AsQueryContext, entity, propertyName);
        }
    }
}
