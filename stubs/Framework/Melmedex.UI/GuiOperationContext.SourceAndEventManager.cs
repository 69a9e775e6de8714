// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Events;

namespace Melmedex.UI
{
    public partial class GuiOperationContext
    {
        /// <summary>What the operation's menu was opened on: a table cell's coordinate, a tree node or a toolbox entry.</summary>
        public object Source { get; set; }

        public EventManager EventManager { get { return CommandContext.EventManager; } }
    }
}
