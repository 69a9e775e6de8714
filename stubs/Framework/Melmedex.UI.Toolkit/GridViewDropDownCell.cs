// Stand-in of the host framework (see README): plain working replacement, written from its callers (031).
namespace Melmedex.UI.Toolkit
{
    public partial class GridViewDropDownCell
    {
        /// <summary>Whether text other than the list's items may be typed in the cell.</summary>
        public bool TextEditable { get; set; }
    }
}
