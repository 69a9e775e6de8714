// Stand-in of the design exploration extension API (see README): written from its callers.
namespace Melmedex.DesignXplorer.API.Sampling
{
    /// <summary>A sampling an extension provides, as the host sees it.</summary>
    public interface IUserSampling
    {
    }
}
