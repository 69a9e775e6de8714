namespace Melmedex.ACT.Interfaces.Common
{
    /// <summary>
    /// A unit system of the Mechanical host.
    /// </summary>
    public class MechanicalUnitSystem
    {
    }
}
