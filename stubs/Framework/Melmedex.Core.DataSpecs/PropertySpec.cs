// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    /// <summary>Names of the properties every component's data entity has.</summary>
    public static partial class PropertySpec
    {
        public const string ObjectState = "ObjectState";
    }
}
