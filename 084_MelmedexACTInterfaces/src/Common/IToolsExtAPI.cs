using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Common
{
    /// <summary>
    /// Interface for ToolsExtAPI
    /// </summary>
    /// <typeparam name="T">Tools object</typeparam>
    public interface IToolsExtAPI<T>
    {
        /// <summary>
        /// Returns a Tools object
        /// </summary>
        [Published]
        T Tools { get; }
    }
}
