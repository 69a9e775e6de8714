/*
 * Lists three rotation components with explicit values 5 to 7; no member has 0, so a default value
 * is unnamed.
 */
namespace LSDynaSolverExtension.Constants
{
    using System.ComponentModel;

     /// <summary>
     /// Angular components.
     /// </summary>
    public enum AngularComponents
    {
        [Description("Rotation X")]
        RotationX = 5,
        [Description("Rotation Y")]
        RotationY = 6,
        [Description("Rotation Z")]
        RotationZ = 7
    }
}
