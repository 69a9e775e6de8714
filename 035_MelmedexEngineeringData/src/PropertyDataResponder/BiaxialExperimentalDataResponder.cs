/*
 * Applies the inherited lateral-strain handling to Biaxial Test Data with the Has Lateral Strain
 * qualifier.
 */
using Melmedex.EngineeringData.DataResponder.Attributes;

namespace Melmedex.EngineeringData.PropertyDataResponder
{
    [SupportedQualifier(name: "Has Lateral Strain")]
    [SupportedData(type: "Biaxial Test Data")]
    public class BiaxialExperimentalDataResponder : ExperimentalDataResponder
    {
    }
}
