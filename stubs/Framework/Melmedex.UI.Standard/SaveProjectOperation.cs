// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Persistence.Commands;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;

namespace Melmedex.UI.Standard
{
    /// <summary>File / Save: saves the project.</summary>
    [GuiOperation("Save")]
    public partial class SaveProjectOperation : IGuiOperation
    {
        public void Invoke(GuiOperationContext context)
        {
            SaveCommand.InvokeAndWait(context.CommandContext, null, true);
        }
    }
}
