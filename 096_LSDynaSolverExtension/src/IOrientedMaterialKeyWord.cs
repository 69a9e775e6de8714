namespace LSDynaSolverExtension
{
    /// <summary>
    /// Provides an interface for oriented material.
    /// </summary>
    public interface IOrientedMaterialKeyWord : IMaterialKeyWord
    {
        /// <summary>
        /// set the coordinate Id.
        /// </summary>
        /// <param name="id">The Melmedex Coordinate system id.</param>
        void setCoordinateSystemId(long id);
    }
}
