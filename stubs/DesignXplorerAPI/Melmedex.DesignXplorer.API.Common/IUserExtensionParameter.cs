// Stand-in of the design exploration extension API (see README): written from its callers.
namespace Melmedex.DesignXplorer.API.Common
{
    /// <summary>A parameter handed to an extension's method.</summary>
    public interface IUserExtensionParameter : IUserExtensionObject
    {
    }
}
