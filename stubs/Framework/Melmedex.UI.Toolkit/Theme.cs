// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Drawing;

namespace Melmedex.UI.Toolkit
{
    /// <summary>The colours of the host's views.</summary>
    public static partial class Theme
    {
        /// <summary>The background of an editable cell of a data view.</summary>
        public static Color DataCellEditableBackColor { get { return Color.White; } }
    }
}
