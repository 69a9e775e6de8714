/*
 * Extends the published script engine with a call that defines a function from a command string.
 */
using Melmedex.ACT.Interfaces.System;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Fluent
{
    [PublishedApplication("Fluent")]
    [Published]
    public interface ISchemeScriptEngine : IScriptEngine
    {
        [Published]
        object DefineFunction(string cmd);
    }
}
