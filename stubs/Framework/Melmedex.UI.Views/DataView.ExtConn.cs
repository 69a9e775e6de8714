// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Views
{
    public partial class DataView
    {
        private readonly Melmedex.UI.Toolkit.Control control = new Melmedex.UI.Toolkit.Control { Visible = false };

        /// <summary>The view's window (no real window in the start; hidden until shown). 018 reads it as the
        /// grid it is.</summary>
        public Melmedex.UI.Toolkit.Control Control { get { return control; } }
        public string TabText { get; set; }
    }
}
