// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.CodeGeneration
{
    /// <summary>Marks a member written by the code generator.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public partial class CodeGeneratedAttribute : Attribute
    {
    }
}
