// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    public partial class SpecAttribute
    {
        /// <summary>Whether the property's value may be given as an expression.</summary>
        public bool ExpressionAllowed { get; set; } = true;

        /// <summary>How the property is shown (as "Slider").</summary>
        public string Presentation { get; set; }

        public SpecRelationship Relationship { get; set; }
    }
}
