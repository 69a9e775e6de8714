using System.Collections.ObjectModel;
using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Common
{
    /// <summary>
    /// Interface describing the Parameter manager
    /// </summary>
    [Published]
    [PublishedApplication(nameof(PublishedApplications.DesignModeler))]
    [PublishedApplication(nameof(PublishedApplications.Project))]
    public interface IParameterManager
    {
        /// <summary>
        /// Collection of parameters
        /// </summary>
        ReadOnlyCollection<IParameter> Parameters { get; }
    }
}
