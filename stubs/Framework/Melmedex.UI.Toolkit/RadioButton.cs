// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>A button of a group of which one is checked; setting IsChecked raises Toggled.</summary>
    public partial class RadioButton : Control
    {
        private bool isChecked;

        public RadioButton() { }

        public RadioButton(string text) : base(text) { }

        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                Toggled?.Invoke(this, new EventArgs());
            }
        }

        public event EventDelegate Toggled;
    }
}
