/*
 * Publishes to Fluent a script-engine contract whose one call sends a command string and returns
 * an object.
 */
using Melmedex.ACT.Interfaces.System;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Fluent
{
    [PublishedApplication("Fluent")]
    [Published]
    public interface IScriptEngine
    {
        [Published]
        object SendCommand(string cmd, bool exceptionIfFalse);
    }
}
