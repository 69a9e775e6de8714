namespace Melmedex.Rom.Interop.Snapshot
{
    /// <summary>
    /// General point on the ND parameter space.
    /// </summary>
    public sealed class Point : PointBase
    {
        /// <summary>
        /// The constructor is private and the class is sealed, which the weak cache requires before
        /// it returns a cached wrapper.
        /// </summary>
        private Point(nint ptr) : base(ptr)
        {
        }
    }
}
