// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    /// <summary>How a member's entity relates to its owner.</summary>
    public enum SpecRelationship
    {
        None,
        PartOf
    }
}
