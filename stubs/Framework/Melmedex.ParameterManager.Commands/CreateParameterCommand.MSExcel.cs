// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ParameterManager.Commands
{
    public static partial class CreateParameterCommand
    {
        /// <summary>Exposes a property as a parameter; an output that is also a direct output shows the property's value as it is.</summary>
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference entity, string propertyName, bool isOutput, bool isDirectOutput, string expression, string displayText)
        {
            return InvokeAndWait(context, entity, propertyName, expression, isOutput, null, displayText);
        }
    }
}
