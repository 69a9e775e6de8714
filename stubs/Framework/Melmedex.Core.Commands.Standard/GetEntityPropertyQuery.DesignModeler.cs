// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Commands.Standard
{
    public partial class GetEntityPropertyQuery
    {
        /// <summary>Runs in the context in use (the session's when none is).</summary>
        public static object InvokeAndWait(DataReference entity, string propertyName)
        {
            return InvokeAndWait(CurrentContext.Used ?? CurrentContext.AsQueryContext, entity, propertyName);
        }
    }
}
