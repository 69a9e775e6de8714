// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Scripting.Description
{
    /// <summary>The scripting documentation of a command parameter.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public partial class CommandParameterAttribute : Attribute
    {
        public string Description { get; set; }
    }
}
