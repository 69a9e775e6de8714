/*
 * The root API handed to extensions. It provides a log, the extension manager, the user interface,
 * a context string, and a command runner whose arguments and vars default to null.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Common
{    
    public interface IExtAPI
    {
        [Published]
        ILog Log { get; }

        [Published]
        IExtensionManager ExtensionManager { get; }

        /// <summary>
        /// This is an obsolete alias of ExtensionManager with no Published attribute; using it
        /// raises a compiler warning.
        /// </summary>
        [Obsolete("Use 'ExtensionManager' instead of 'ExtensionMgr'.")]
        IExtensionManager ExtensionMgr { get; }

        [Published]
        IUserInterface UserInterface { get; }

        [Published]
        String Context { get; }

        Dictionary<string, object> ExecuteCommand(string cmd, Dictionary<string, object> args = null, string vars = null);
    }
}
