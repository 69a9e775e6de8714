// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Commands
{
    /// <summary>Exposes a property of an entity as a parameter; an input starts with the property's value.</summary>
    public static partial class CreateParameterCommand
    {
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference entity, string propertyName, string expression, bool isOutput, string quantityName, string displayText)
        {
            var parameter = new ParameterEntity(displayText, entity, propertyName, isOutput, ParameterEntity.Parameters(context.Project));
            if (!isOutput) parameter.Value = context.Project.GetProperty(entity, propertyName);
            return parameter.GetDataReference();
        }
    }
}
