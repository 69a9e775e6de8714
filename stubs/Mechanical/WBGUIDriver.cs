// Stand-in of the structural editor's GUI-driver interop (see README): plain types with only the members 096/097 call,
// over the in-memory model that the example host builds.

namespace Melmedex.Common.Interop.WBGUIDriver
{
    public partial interface IWBMenuListenerExternal
    {
    }

    public partial interface IWBMenuListenerEntry
    {
        dynamic XPath { get; set; }
    }

    public partial interface IWBGUIDriver
    {
        dynamic MenuListener { get; set; }
    }
}
