// Stand-in of the design exploration extension API (see README): the members 017 calls on an optimization method.
namespace Melmedex.DesignXplorer.API.Optimization
{
    public partial interface IOptimizationMethod
    {
        /// <summary>A setting or result of the method by name; null where the method has none under that name.</summary>
        object get_Setting(string name);
    }
}
