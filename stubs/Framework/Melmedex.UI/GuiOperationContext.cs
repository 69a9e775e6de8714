// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI.Views;

namespace Melmedex.UI
{
    /// <summary>What a GUI operation gets when it runs.</summary>
    public partial class GuiOperationContext
    {
        public GuiOperationContext(View view, IFullContext commandContext)
        {
            View = view;
            CommandContext = commandContext;
        }

        public View View { get; private set; }
        public IFullContext CommandContext { get; private set; }
        public IQueryContext QueryContext { get { return CommandContext; } }
        public Project Project { get { return CommandContext.Project; } }
    }
}
