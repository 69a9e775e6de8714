// Stand-in of the host framework (see README): plain working replacement, written from its callers (018's outline).
namespace Melmedex.UI.Toolkit
{
    /// <summary>A link of a control's "what's this" help text was clicked.</summary>
    public class WhatsThisLinkClickedEventArgs : System.EventArgs
    {
        public WhatsThisLinkClickedEventArgs(string url) { URL = url; }

        public string URL { get; private set; }
    }

    public delegate void WhatsThisLinkClickedEventDelegate(object sender, WhatsThisLinkClickedEventArgs args);

    public partial class Control
    {
        public event WhatsThisLinkClickedEventDelegate WhatsThisLinkClicked;
    }
}
