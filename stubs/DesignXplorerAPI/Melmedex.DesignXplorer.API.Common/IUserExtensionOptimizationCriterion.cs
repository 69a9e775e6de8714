// Stand-in of the design exploration extension API (see README): written from its callers.
namespace Melmedex.DesignXplorer.API.Common
{
    /// <summary>An optimization criterion handed to an extension's optimizer.</summary>
    public interface IUserExtensionOptimizationCriterion : IUserExtensionObject
    {
    }
}
