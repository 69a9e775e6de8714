/*
 * Applies the inherited lateral-strain handling to Shear Test Data with the Has Lateral Strain
 * qualifier.
 */
using Melmedex.EngineeringData.DataResponder.Attributes;

namespace Melmedex.EngineeringData.PropertyDataResponder
{
    [SupportedQualifier(name: "Has Lateral Strain")]
    [SupportedData(type: "Shear Test Data")]
    public class ShearExperimentalDataResponder : ExperimentalDataResponder
    {
    }
}
