namespace LSDynaSolverExtension.Constants
{
    using System.ComponentModel;
    
    /// <summary>
    /// LS DYNA Components.
    /// </summary>
    public enum Components
    {
        /// <summary>
        /// X Component.
        /// </summary>
        [Description("X Component")]XComponent = 1,

        /// <summary>
        /// Y Component.
        /// </summary>
        [Description("Y Component")]YComponent = 2,

        /// <summary>
        /// Z Component.
        /// </summary>
        [Description("Z Component")]ZComponent = 3,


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
        [Description("Moment Z")]RotationZ = 7,

    }
}
