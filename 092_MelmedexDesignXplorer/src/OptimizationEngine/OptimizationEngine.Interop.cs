// Interop declarations of the native engine that the rest of this assembly names and no file held: interfaces declared from the members of the coclass that implements them (their interface identifiers are not in the code base), and coclasses under the class identifier of the wrapper that derives from them.

namespace Melmedex.DesignXplorer.OptimizationEngine
{
    /// <summary>The kind of an optimization. Its members are not in the code base.</summary>
    public enum enumOptimType
    {
    }
}
