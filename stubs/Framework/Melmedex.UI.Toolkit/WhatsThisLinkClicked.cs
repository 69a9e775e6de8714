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

namespace Melmedex.UI.Toolkit
{
    /// <summary>The "what's this" popup: the help text of a quick help id shown at a point of a control. The stand-in
    /// draws nothing; it prints the id it would show.</summary>
    public class WhatsThis
    {
        public void Show(string quickHelpId, Control control, Melmedex.UI.Toolkit.Drawing.Point position)
        {
            System.Console.WriteLine("what's this: " + quickHelpId);
        }
    }
}
