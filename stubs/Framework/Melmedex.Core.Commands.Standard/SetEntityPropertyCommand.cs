// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Commands.Standard
{
    /// <summary>Sets a property of an entity.</summary>
    public partial class SetEntityPropertyCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference entity, string propertyName, object value)
        {
            context.SetProperty(entity, propertyName, value);
        }
    }
}
