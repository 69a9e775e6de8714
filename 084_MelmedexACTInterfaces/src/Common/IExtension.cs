/*
 * Describes one loaded extension: its name, major and minor version numbers, unique id, install
 * directory and attributes, plus the DLR script engine and scope its scripts run in.
 */
namespace Melmedex.ACT.Interfaces.Common
{
    using Melmedex.Utilities.Sdk;
    using Microsoft.Scripting.Hosting;
    using global::System;
    using global::System.Reflection;
    using Melmedex.ACT.Interfaces.System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    
    [Published]
    [PublishedApplication("All")]
    public interface IExtension
    {
        [Published]
        String Name { get; }

        [Published]
        Int32 Version { get; }

        [Published]
        Int32 MinorVersion { get; }

        /// <summary>
        /// Unlike the other members, ScriptEngine and ScriptScope carry no Published attribute.
        /// </summary>
        ScriptEngine ScriptEngine { get; }

        ScriptScope ScriptScope { get; }

        [Published]
        String UniqueId { get; }

        [Published]
        String InstallDir { get; }

        [Published]
        IAttributeCollection Attributes { get; }
    }
}
