// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Commands.Standard
{
    /// <summary>Sets several properties of an entity.</summary>
    public static partial class SetEntityPropertiesCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference entity, Dictionary<string, object> properties)
        {
            foreach (var property in properties) context.SetProperty(entity, property.Key, property.Value);
        }
    }
}
