// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Commands.Standard
{
    /// <summary>Sets several properties of an entity.</summary>
    public static partial class SetEntityPropertiesCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference entity, IDictionary<string, object> properties)
        {
            foreach (KeyValuePair<string, object> property in properties)
                SetEntityPropertyCommand.InvokeAndWait(context, entity, property.Key, property.Value);
        }
    }
}
