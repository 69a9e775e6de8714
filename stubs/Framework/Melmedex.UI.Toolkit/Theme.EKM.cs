// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public static partial class Theme
    {
        /// <summary>The background of a heading cell of a data view.</summary>
        public static readonly Melmedex.Utilities.Color DataHeadingBackColor = new Melmedex.Utilities.Color(230, 230, 230);
    }
}
