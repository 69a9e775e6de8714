
namespace MechanicalTools
{
    public enum MeshPhysics
    {        
        /// <summary>
        /// Zero means unknown; the others count up in the order listed.
        /// </summary>
        Unknown = 0,
        Mechanical,
        Electromagnetics,
        CFD,
        Explicit
    }
}
