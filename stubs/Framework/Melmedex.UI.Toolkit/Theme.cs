// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Utilities;

namespace Melmedex.UI.Toolkit
{
    /// <summary>The colours of the host's look.</summary>
    public static partial class Theme
    {
        public static readonly Color DataHeadingBackColor = new Color(230, 230, 230);
    }
}
