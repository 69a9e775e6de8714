/*
 * Lists script names and returns a script by name as an untyped object; the DesignModeler, Fluent
 * and Mechanical application interfaces build on it.
 */
using System.Collections.Generic;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Common
{
    public interface IApplicationScript
    {
        [Published]
        IList<string> ScriptNames { get; }


        [Published]
        object ScriptByName(string name);
    }
}
