// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    /// <summary>Marks a command meant for the framework and add-ins only.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public partial class InternalUseOnlyAttribute : Attribute
    {
    }
}
