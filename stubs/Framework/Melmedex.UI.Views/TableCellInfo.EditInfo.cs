// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataSpecs;

namespace Melmedex.UI.Views
{
    public partial class TableCellInfo
    {
        public string ButtonText { get; set; }
        public EditInfo EditInfo { get; set; }
    }

    /// <summary>What editing a cell runs: a GUI operation, with its arguments.</summary>
    public partial class EditInfo
    {
        public EditInfo(GuiOperationMetaData operation, PropertyEditActionArgs args)
        {
            Operation = operation;
            Args = args;
        }

        public GuiOperationMetaData Operation { get; private set; }
        public PropertyEditActionArgs Args { get; private set; }
    }
}
