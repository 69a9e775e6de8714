// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.UI.Toolkit;

namespace Melmedex.UI.Views
{
    public partial class View
    {
        /// <summary>Controls inside the view's control that the view also owns.</summary>
        public List<Control> ChildControls { get; } = new List<Control>();

        /// <summary>Shows the model again; the stand-in draws nothing.</summary>
        public virtual void Refresh() { }
    }

    /// <summary>The view a workspace shows when none is active.</summary>
    public partial class NullView : View
    {
    }
}
