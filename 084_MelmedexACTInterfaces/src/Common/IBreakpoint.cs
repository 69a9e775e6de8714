/*
 * Marks a breakpoint at a line of a source file. Serialization is opt-in, so JSON holds only Line
 * and IsEnabled and never SourceFile.
 */
using Newtonsoft.Json;
using System;

namespace Melmedex.ACT.Interfaces.Common
{
    [JsonObject(MemberSerialization.OptIn)]
    public interface IBreakpoint
    {
        [JsonProperty]
        int Line
        {
            get;
        }

        ISourceFile SourceFile
        {
            get;
        }

        [JsonProperty]
        bool IsEnabled { get; set; }

        /// <summary>
        /// Lets listeners react when IsEnabled changes.
        /// </summary>
        event EventHandler EnabledChanged;
    }
}
