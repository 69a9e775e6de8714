
/*
 * Lists mesh physics choices; each MESHPHYSICS_ member aliases a short-named one, with NOT_SET
 * equal to Unknown (0).
 */
namespace MechanicalTools
{
    public enum MeshPhysics
    {        
        Unknown = 0,
        Mechanical,
        Electromagnetics,
        CFD,
        Explicit,
        MESHPHYSICS_NOT_SET = Unknown,
        MESHPHYSICS_MECHANICAL = Mechanical,
        MESHPHYSICS_EMAG = Electromagnetics,
        MESHPHYSICS_CFD = CFD,
        MESHPHYSICS_EXPLICIT = Explicit,
    }
}
