/*
 * Runs the shared MethodDataResponder logic with the type name Softening, for data declared with
 * the Active Table qualifier.
 */
using Melmedex.EngineeringData.DataResponder.Attributes;
using Melmedex.Core.DataModel;

namespace Melmedex.EngineeringData.MAPDLDataResponder
{
	[SupportedQualifier(name: "Active Table")]
	[SupportedData(type: "Softening")]
	public class DruckerPrager : MethodDataResponder
	{
        public override void Execute(Melmedex.Core.Commands.IFullContext cmdContext, DataReference drPropertyData, bool fromResume)
        {
            // Must come before base.Execute, which reads typeName.
            typeName = "Softening";
            base.Execute(cmdContext, drPropertyData, fromResume);
        }
    }
}
