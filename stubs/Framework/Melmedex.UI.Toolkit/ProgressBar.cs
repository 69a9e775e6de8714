// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>A bar that shows progress between Minimum and Maximum. The stand-in draws nothing.</summary>
    public partial class ProgressBar : Control
    {
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 100;
        public int Value { get; set; }

        public void Show() { Visible = true; }

        public void Hide() { Visible = false; }
    }
}
