// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    /// <summary>Marks a command or query whose invoker class is generated from it.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public partial class GenerateImplementationAttribute : Attribute
    {
    }
}
