// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses
{
    public partial class SystemCouplingVariable
    {
        /// <summary>A variable with its exposure given at creation.</summary>
        public SystemCouplingVariable(string internalName, string displayText, string physicalType, DataTypeEnumeration dataType, VariableExposure exposure, DataObjectContainer container)
            : this(internalName, displayText, physicalType, dataType, container)
        {
            Exposure = exposure;
        }
    }
}
