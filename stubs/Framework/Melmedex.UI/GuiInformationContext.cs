// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.UI.Views;

namespace Melmedex.UI
{
    /// <summary>What a GUI operation gets to set up its menu item.</summary>
    public partial class GuiInformationContext
    {
        public GuiInformationContext(View view, IFullContext commandContext)
        {
            View = view;
            CommandContext = commandContext;
            Visible = true;
            Enabled = true;
        }

        public View View { get; private set; }
        public IFullContext CommandContext { get; private set; }
        public IQueryContext QueryContext { get { return CommandContext; } }
        public string Text { get; set; }
        public bool Visible { get; set; }
        public bool Enabled { get; set; }
    }
}
