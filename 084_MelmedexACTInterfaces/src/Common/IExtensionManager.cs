/*
 * Gives access to the current extension and the list of all extensions. IExtAPI exposes this
 * manager through ExtensionManager and also through its obsolete alias ExtensionMgr.
 */
namespace Melmedex.ACT.Interfaces.Common
{
    using Melmedex.ACT.Interfaces.System;
    using Melmedex.Utilities.Sdk;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.IO;
    using global::System.Linq;
    using global::System.Text;
    using global::System.Threading.Tasks;

    [PublishedApplication("All")]
    [Published]
    public interface IExtensionManager
    {
        [Published]
        IExtension CurrentExtension { get; }

        [Published]
        IList<IExtension> Extensions { get; }
    }
}
