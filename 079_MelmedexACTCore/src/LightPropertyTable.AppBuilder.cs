using System;

namespace Melmedex.ACT.Core
{
    public partial class LightPropertyTable
    {
        /// <summary>
        /// When set, gives the text the table shows in place of its cells (ValueString).
        /// </summary>
        public Func<string> ConvertToStringCallback { get; set; }
    }
}
