// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Commands
{
    public static partial class CreateParameterCommand
    {
        /// <summary>Exposes the property as an input (taking the property's value) or an output parameter; a read-only one is an output.</summary>
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference entity, string propertyName, bool isOutput, bool isReadOnly, string quantityName, string displayText)
        {
            var parameter = new ParameterEntity(displayText, entity, propertyName, isOutput || isReadOnly, ParameterEntity.Parameters(context.Project));
            if (!parameter.IsOutput) parameter.Value = context.Project.GetProperty(entity, propertyName);
            return parameter.GetDataReference();
        }
    }
}
