// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataSpecs;

namespace Melmedex.UI.Views
{
    public partial class TableCellInfo
    {
        /// <summary>A cell whose value is edited as the spec says.</summary>
        public TableCellInfo(DataSpec spec, object value, bool isReadOnly) : this(value, isReadOnly) { Spec = spec; }

        public DataSpec Spec { get; private set; }
        public object Tag { get; set; }
        public Melmedex.Utilities.Color BackColor { get; set; }
        /// <summary>Whether the cell shows a button that runs its edit operation (EditInfo).</summary>
        public bool ShowEditButton { get; set; }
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
