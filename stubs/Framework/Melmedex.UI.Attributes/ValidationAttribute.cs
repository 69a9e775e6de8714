// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Attributes
{
    /// <summary>The licence requirements an operation needs; the host checks them before it runs the operation.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public partial class ValidationAttribute : Attribute
    {
        public ValidationAttribute(params int[] requirements) { Requirements = requirements; }

        public int[] Requirements { get; private set; }
    }
}
