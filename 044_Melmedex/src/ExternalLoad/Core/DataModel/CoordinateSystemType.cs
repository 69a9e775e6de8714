namespace Melmedex.ExternalLoad.Core.DataModel
{
    /// <summary>
    /// The coordinate system type used for dimension unit conversion
    /// </summary>
    public enum CoordinateSystemType
    {
        /// <summary>
        /// Cartesian is 0 and Cylindrical is 1, following declaration order.
        /// </summary>
        Cartesian,
        Cylindrical
    }
}
