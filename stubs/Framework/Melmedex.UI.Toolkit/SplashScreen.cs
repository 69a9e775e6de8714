// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>The picture shown while a program starts.</summary>
    public partial class SplashScreen : Window
    {
        public Image Image { get; set; }

        public void Hide() { Visible = false; }
    }
}
