namespace Melmedex.ACT.Interop
{
    /// <summary>
    /// A geometry feature of an extension, as the native side reads it: the id of its body or part.
    /// </summary>
    public interface IAAPGeometry
    {
        int FeatureId { get; set; }
    }
}
