/*
 * Names eleven failure properties with implicit values 0 to 10; JohnsonCookD1 to D5 hold 6 to 10.
 */
namespace LSDynaSolverExtension
{
    public enum FailurePropertiesEnum
    {
       MaximumTensileStress,
       MaximumShearStress,
       MaximumPrincipalStrain,
       MaximumShearStrain,
       MaximumEquivalentPlasticStrain,
       MaximumTensilePressure,
       JohnsonCookD1,
       JohnsonCookD2,
       JohnsonCookD3,
       JohnsonCookD4,
       JohnsonCookD5
    }
}
