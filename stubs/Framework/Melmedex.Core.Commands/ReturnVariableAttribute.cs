// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    /// <summary>Marks the output that is the return value: filled and read as a parameter.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class ReturnVariableAttribute : ParameterAttribute
    {
        public ReturnVariableAttribute() { IsReturnValue = true; }
    }
}
