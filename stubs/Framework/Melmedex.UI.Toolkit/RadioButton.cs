// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public partial class RadioButton : Control
    {
        private bool isChecked;

        public RadioButton() { }

        public RadioButton(string text) : base(text) { }

        public bool IsChecked
        {
            get { return isChecked; }
            set { isChecked = value; Toggled?.Invoke(this, new EventArgs()); }
        }

        public event System.EventHandler<EventArgs> Toggled;
    }
}
