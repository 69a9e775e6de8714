// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.IO;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    public static partial class PathHelper
    {
        /// <summary>The folder of the add-ins' data files (Addins/&lt;add-in&gt;/...) next to the host program.</summary>
        public static string AddinsBaseDirectory
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Addins"); }
        }
    }
}
