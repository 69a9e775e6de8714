// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Commands
{
    /// <summary>The forms without a context: they run in the session's context.</summary>
    public static partial class CreateParameterCommand
    {
        public static DataReference InvokeAndWait(DataReference entity, string propertyName, bool isOutput, bool isDirectOutput, string nameSpace, string displayText)
        {
            return InvokeAndWait(CurrentContext.AsCommandContext, entity, propertyName, isOutput, isDirectOutput, nameSpace, displayText);
        }

        public static DataReference InvokeAndWait(DataReference entity, string propertyName, string expression, bool isOutput, string quantityName, string displayText)
        {
            return InvokeAndWait(CurrentContext.AsCommandContext, entity, propertyName, expression, isOutput, quantityName, displayText);
        }
    }
}
