/*
 * Applies the inherited lateral-strain handling to Uniaxial Compression Test Data with the Has
 * Lateral Strain qualifier.
 */
using Melmedex.EngineeringData.DataResponder.Attributes;

namespace Melmedex.EngineeringData.PropertyDataResponder
{
    [SupportedQualifier(name: "Has Lateral Strain")]
    [SupportedData(type: "Uniaxial Compression Test Data")]
    public class UniaxialCompressionExperimentalDataResponder : ExperimentalDataResponder
    {
    }
}
