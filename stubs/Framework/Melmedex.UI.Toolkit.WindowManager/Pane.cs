// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.UI.Toolkit;

namespace Melmedex.UI.Toolkit.WindowManager
{
    /// <summary>A pane of a workspace's window layout: it holds views' controls under a header.</summary>
    public partial class Pane
    {
        public Pane(string name) { Name = name; }

        public string Name { get; private set; }
        public bool ShowHeader { get; set; }
        public bool AllowDocking { get; set; }
        public bool AllowMinimized { get; set; }
        public bool AllowFloating { get; set; }
        public bool AcceptFocus { get; set; }
        public WindowHeader Header { get; } = new WindowHeader();
        public List<Control> Controls { get; } = new List<Control>();
        public Control ActiveControl { get; private set; }

        public void ActivateControl(Control control)
        {
            if (control != null && !Controls.Contains(control)) Controls.Add(control);
            ActiveControl = control;
        }
    }
}
