using Melmedex.ACT.Interfaces.Geometry;

namespace MechanicalTools
{
    /// <summary>
    /// Several extension methods relating to geometry
    /// </summary>
    public static class GeoDataExtensionMethods
    {
        /// <summary>
        /// Check whether the current wrapper equals another wrapper. This can be used to check whether a body belongs to a part.
        /// </summary>
        public static bool Equals(this IGeoEntity entity, IGeoEntity other)
        {
            // Compares by Id only, so wrappers of one entity compare equal.
            if (other == null)
            {
                return false;
            }
            // As an extension it is only used when called explicitly, because the instance
            // Equals(object) method wins ordinary calls.
            return other.Id == entity.Id;
        }
    }
}
