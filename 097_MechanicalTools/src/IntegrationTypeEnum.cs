
namespace MechanicalTools
{
    /// <summary>
    ///  Corresponding enumerator type declaration in Interfaces/ACT/Objects_Mechanical/p_Mechanical_Idealizations
    /// </summary>
    public enum IntegrationTypeEnum
    {        
        /// <summary>
        /// Zero means unknown; Full is 1 and Reduced is 2.
        /// </summary>
        Unknown = 0,
        Full,
        Reduced
    }
}
