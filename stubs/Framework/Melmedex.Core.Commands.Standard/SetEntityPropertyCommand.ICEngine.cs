// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Commands.Standard
{
    public partial class SetEntityPropertyCommand
    {
        public static void InvokeAndWait(DataReference entity, string propertyName, object value)
        {
            InvokeAndWait(CurrentContext.AsCommandContext, entity, propertyName, value);
        }
    }
}
