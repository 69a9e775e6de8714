// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public partial class Dialog
    {
        /// <summary>The button an OK answer presses (as Enter does).</summary>
        public Button AcceptButton { get; set; }

        /// <summary>The button a Cancel answer presses (as Escape does).</summary>
        public Button CancelButton { get; set; }
    }
}
