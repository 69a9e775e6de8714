// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>The colours of the host's views.</summary>
    public static partial class Theme
    {
        /// <summary>The background of an editable cell of a data view.</summary>
        public static Melmedex.Utilities.Color DataCellEditableBackColor { get { return Melmedex.Utilities.Palette.White; } }
    }
}
