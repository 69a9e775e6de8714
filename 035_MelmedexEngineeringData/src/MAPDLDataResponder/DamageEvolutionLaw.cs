/*
 * Responds to Damage Evolution Law data by running the shared MethodDataResponder logic under that
 * type name, for data declared with the Active Table qualifier.
 */
using Melmedex.EngineeringData.DataResponder.Attributes;

namespace Melmedex.EngineeringData.MAPDLDataResponder
{
    [SupportedData(type: "Damage Evolution Law")]
    [SupportedQualifier(name: "Active Table")]
    public class DamageEvolutionLaw : MethodDataResponder
    {
        public override void Execute(Melmedex.Core.Commands.IFullContext cmdContext, Melmedex.Core.DataModel.DataReference drPropertyData, bool fromResume)
        {
            // typeName must be set before base.Execute, which uses it for its lookup.
            typeName = "Damage Evolution Law";
            base.Execute(cmdContext, drPropertyData, fromResume);
        }
    }
}
