using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Common
{
    /// <summary>
    /// Enum defining message types for state objects
    /// </summary>
    [Published]
    [PublishedApplication(nameof(PublishedApplications.All))]
    public enum StateMessageTypes
    {
        /// <summary>
        /// Values are implicit: Information = 0, Warning = 1, Error = 2.
        /// </summary>
        [Published]
        Information,
        [Published]
        Warning,
        [Published]
        Error
    }
}
