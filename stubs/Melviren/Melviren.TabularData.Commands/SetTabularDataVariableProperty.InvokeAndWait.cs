// Stand-in of the host tabular-data commands (see README): the form the Engineering Data GUI (031) invokes it in.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melviren.TabularData.Commands
{
    public partial class SetTabularDataVariableProperty
    {
        /// <summary>Sets the property of the named variable of the entity's table (the entity is the table itself
        /// here, so its sheet name and qualifiers pick nothing further).</summary>
        public static void InvokeAndWait(IProtectedContext context, DataReference entity, string sheetName, Dictionary<string, string> sheetQualifiers,
            string variableName, Dictionary<string, string> variableQualifiers, string propertyName, object value)
        {
            context.InvokeAsync(new SetTabularDataVariableProperty { Entity = entity, VariableName = variableName, PropertyName = propertyName, Value = value }).Wait();
        }
    }
}
