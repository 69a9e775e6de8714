// Stand-in of the host framework (see README): plain working replacement, written from the EngineeringData callers.
namespace Melmedex.Core.DataSpecs
{
    public partial class SpecAttribute
    {
        public SpecAttribute() { }

        /// <summary>The label is the name the property is saved and journaled under.</summary>
        public SpecAttribute(string label) { Label = label; }

        /// <summary>An older name of the property, still accepted when reading.</summary>
        public string DeprecatedAlias { get; set; }
        public bool IsOptional { get; set; }
    }
}
