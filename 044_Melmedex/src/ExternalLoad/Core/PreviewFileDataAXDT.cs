using Melmedex.ExternalLoad.Core.DataModel;

namespace Melmedex.ExternalLoad.Core
{
    /// <summary>
    /// The section dividers of an AXDT file, as the file preview reads them.
    /// </summary>
    public static class PreviewFileDataAXDT
    {
        /// <summary>
        /// The divider line that opens a section: the section name in brackets, e.g. "[Data]".
        /// </summary>
        public static string GetDividerString(AXDTSection heading)
        {
            return "[" + heading + "]";
        }
    }
}
