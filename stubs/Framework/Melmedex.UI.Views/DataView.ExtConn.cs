// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Views
{
    public partial class DataView
    {
        private readonly ViewControl control = new ViewControl();

        /// <summary>The view's window (no real window in the start).</summary>
        public sealed class ViewControl
        {
            public bool Visible { get; set; }
        }

        public ViewControl Control { get { return control; } }
        public string TabText { get; set; }
    }
}
