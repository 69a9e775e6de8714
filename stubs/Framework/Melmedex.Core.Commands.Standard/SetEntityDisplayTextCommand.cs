// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Commands.Standard
{
    /// <summary>Sets the text an entity is shown with.</summary>
    public static partial class SetEntityDisplayTextCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference entity, string displayText)
        {
            SetEntityPropertyCommand.InvokeAndWait(context, entity, "DisplayText", displayText);
        }
    }
}
