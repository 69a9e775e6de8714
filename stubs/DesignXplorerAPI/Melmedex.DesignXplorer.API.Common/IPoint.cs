// Stand-in of the design exploration extension API (see README): written from its callers.
namespace Melmedex.DesignXplorer.API.Common
{
    /// <summary>A point of parameter values handed to an extension's method.</summary>
    public partial interface IPoint
    {
        enumPointState State { get; set; }
    }
}
