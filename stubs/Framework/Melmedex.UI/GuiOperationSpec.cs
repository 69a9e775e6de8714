// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataSpecs;

namespace Melmedex.UI
{
    /// <summary>The spec of a cell whose value is set by a GUI operation (a browse button).</summary>
    public partial class GuiOperationSpec : DataSpec
    {
        public GuiOperationSpec() : base(typeof(string)) { }
    }
}
