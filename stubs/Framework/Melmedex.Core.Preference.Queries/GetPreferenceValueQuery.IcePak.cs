// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Utilities;
using Melmedex.Core.Preference;

namespace Melmedex.Core.Preference.Queries
{
    public partial class GetPreferenceValueQuery
    {
        /// <summary>Defaults of the preferences that are lists or colours (the graphics background: a top-bottom gradient from blue to white; no logo colour), and typed values.</summary>
        public static readonly Dictionary<string, object> TypedDefaults = new Dictionary<string, object>
        {
            { "GraphicsBackgroundStyle", new[] { "Top-Bottom Gradient" } },
            { "GraphicsBackgroundColor", new Color(69, 101, 155) },
            { "GraphicsBackgroundColor2", new Color(255, 255, 255) },
            { "GraphicsLogo", new string[0] },
            // The significant digits numbers are shown with (an int, as 017 reads it).
            { "NumberOfSignificantDigits", 4 },
        };
    }
}
