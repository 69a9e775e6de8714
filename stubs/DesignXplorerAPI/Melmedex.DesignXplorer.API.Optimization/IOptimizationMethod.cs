// Stand-in of the design exploration extension API (see README): an optimization method an extension provides.
namespace Melmedex.DesignXplorer.API.Optimization
{
    public partial interface IOptimizationMethod
    {
    }
}
