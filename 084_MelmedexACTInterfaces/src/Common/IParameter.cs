using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Common
{
    /// <summary>
    /// Interface describing a parameter
    /// </summary>
    [Published]
    [PublishedApplication(nameof(PublishedApplications.DesignModeler))]
    public interface IParameter
    {
        /// <summary>
        /// Key of the parameter
        /// </summary>
        [Published]
        string Key { get; }

        /// <summary>
        /// Name of the parameter
        /// </summary>
        [Published]
        string Name { get; }

        /// <summary>
        /// Value of the parameter
        /// </summary>
        [Published]
        double Value { get; }
    }
}
