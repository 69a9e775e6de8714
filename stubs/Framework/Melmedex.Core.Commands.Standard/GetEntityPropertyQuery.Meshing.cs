// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Commands.Standard
{
    public partial class GetEntityPropertyQuery
    {
        /// <summary>Reads the property through the current context.</summary>
        public static object InvokeAndWait(DataReference entity, string propertyName)
        {
            return InvokeAndWait(CurrentContext.AsQueryContext, entity, propertyName);
        }
    }
}
