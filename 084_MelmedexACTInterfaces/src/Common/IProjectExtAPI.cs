using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Common
{
    /// <summary>
    /// Interface for Project Extension API
    /// </summary>
    public interface IProjectExtAPI : IExtAPI, IToolsExtAPI<ITools>
    {
        /// <summary>
        /// Fully qualified because this file imports no Project namespace.
        /// </summary>
        Melmedex.ACT.Interfaces.Project.IProjectDataModel DataModel { get; }
    }
}
