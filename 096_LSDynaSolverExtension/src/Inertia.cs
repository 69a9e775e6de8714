using Melmedex.Core.Units;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// Overall inertial object definition.
    /// </summary>
    public struct Inertia
    {
        /// <summary>
        /// Center of gravity X coordinate.
        /// </summary>
        public Quantity OriginX;

        /// <summary>
        /// Center of gravity Y coordinate.
        /// </summary>
        public Quantity OriginY;

        /// <summary>
        /// Center of gravity Z coordinate.
        /// </summary>
        public Quantity OriginZ;

        /// <summary>
        /// Inertial moment about the X axis.
        /// </summary>
        public Quantity Ixx;

        /// <summary>
        /// Inertial moment about the Y axis.
        /// </summary>
        public Quantity Iyy;

        /// <summary>
        /// Inertial momemnt about Z axis.
        /// </summary>
        public Quantity Izz;

        /// <summary>
        /// The mass of the inertial object.
        /// </summary>
        public Quantity Mass;

        /// <summary>
        /// The product inertial moment.
        /// </summary>
        public Quantity Ixy;

        /// <summary>
        /// The product inertial moment.
        /// </summary>
        public Quantity Iyz;

        /// <summary>
        /// The product inertial moment.
        /// </summary>
        public Quantity Ixz;
    }
}
