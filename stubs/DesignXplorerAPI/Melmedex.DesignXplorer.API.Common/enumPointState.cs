// Stand-in of the design exploration extension API (see README): written from its callers.
namespace Melmedex.DesignXplorer.API.Common
{
    /// <summary>The state of a point handed to an extension.</summary>
    public enum enumPointState
    {
        UPTODATE,
        INVALIDINPUT,
        FAILED
    }
}
