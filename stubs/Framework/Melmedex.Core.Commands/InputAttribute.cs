// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    /// <summary>Marks an input argument of a query: filled and read as a parameter.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class InputAttribute : ParameterAttribute
    {
    }
}
