// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;

namespace Melmedex.UI.Toolkit.Drawing
{
    /// <summary>The font families installed on this machine.</summary>
    public static class InstalledFontCollection
    {
        public static string[] Families
        {
            get
            {
                using (var fonts = new System.Drawing.Text.InstalledFontCollection())
                    return fonts.Families.Select(f => f.Name).ToArray();
            }
        }
    }
}
