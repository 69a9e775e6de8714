// Stand-in of the host framework: data-model specification of a type or property (labels of an enum's options).
using System;

namespace Melmedex.Core.DataSpecs
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public partial class SpecAttribute : Attribute
    {
        public string[] OptionLabels { get; set; }
    }
}
