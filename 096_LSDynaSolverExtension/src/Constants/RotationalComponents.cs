namespace LSDynaSolverExtension.Constants
{
    using System.ComponentModel;

    /// <summary>
    /// Overal enumeration for rotational components.
    /// </summary>
    public enum RotationalComponents
    {
        /// <summary>
        /// X rotation.
        /// </summary>
        [Description("Moment X")]RotationX = 5,

        /// <summary>
        /// Y rotation.
        /// </summary>
        [Description("Moment Y")]RotationY = 6,

        /// <summary>
        /// Z rotation.
        /// </summary>
        [Description("Moment Z")]RotationZ = 7
    }
}
