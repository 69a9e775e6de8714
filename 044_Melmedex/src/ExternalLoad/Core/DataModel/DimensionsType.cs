namespace Melmedex.ExternalLoad.Core.DataModel
{
    /// <summary>
    /// The dimension type of the external load data
    /// </summary>
    public enum DimensionsType
    {
        /// <summary>
        /// Dimension2D is 0 and Dimension3D is 1. These are the integers that end up in the Tb
        /// value.
        /// </summary>
        Dimension2D, // Do not change the order since the values are used directly in the Tb value for loading axdt file
        Dimension3D
    }
}
