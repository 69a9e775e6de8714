/*
 * Writes messages at three levels: plain, warning and error. IExtAPI hands a log to extensions
 * through its Log property.
 */
namespace Melmedex.ACT.Interfaces.Common
{
    using Melmedex.Utilities.Sdk;
    using global::System;
    using Melmedex.ACT.Interfaces.System;

    [PublishedApplication("All")]
    [Published]
    public interface ILog
    {
        [Published]
        void WriteMessage(String message);

        [Published]
        void WriteWarning(String message);

        [Published]
        void WriteError(String message);
    }
}
