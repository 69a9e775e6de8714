// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.UI.Toolkit
{
    public partial class Control
    {
        public Image Image { get; set; }

        public void SuspendLayout() { }

        public void ResumeLayout() { }

        /// <summary>The container that holds the control.</summary>
        public Control Parent { get; internal set; }

        /// <summary>The controls inside this one, as a dialog's answers look for them.</summary>
        public virtual IEnumerable<Control> Children { get { return Controls; } }

        /// <summary>The text that names a control inside this one (a table layout: the label before it).</summary>
        public virtual string CaptionOf(Control control) { return null; }

        /// <summary>Whether a user types into the control.</summary>
        public virtual bool AcceptsInput { get { return false; } }

        /// <summary>A user types the value into the control (a text box, a combo box) or sets it (a check box: true/false).</summary>
        public virtual void Enter(string value) { Text = value; }

        /// <summary>A user selects the row that shows the text; false where the control shows no such row.</summary>
        public virtual bool SelectText(string text) { return false; }

        /// <summary>Draws the control again: the stand-in draws nothing.</summary>
        public virtual void Refresh() { }
    }
}
