
/*
 * Lists model idealization kinds; Unknown is 0 and each later member takes the next integer, so
 * Solid is 10.
 */
namespace MechanicalTools
{
    /// <summary>
    ///  Corresponding enumerator type declaration in Interfaces/ACT/Objects_Mechanical/p_Mechanical_Idealizations
    /// </summary>
    public enum IdealizationTypeEnum
    {        
        Unknown = 0,
        ProgramControlled,
        Point,
        Beam,
        Link,
        Pipe,
        Elbow,
        Spring,
        Plane,
        Shell,
        Solid,
        SolidShell,
        StructuralGasket,
        Fluid,
        AcousticFluid
    }
}
