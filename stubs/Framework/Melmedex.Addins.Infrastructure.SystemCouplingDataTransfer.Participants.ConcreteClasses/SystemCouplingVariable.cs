// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses
{
    /// <summary>A quantity a coupling participant exchanges, kept as a data object of its container.</summary>
    public partial class SystemCouplingVariable : DataObject
    {
        public SystemCouplingVariable(string internalName, string displayText, string physicalType, DataTypeEnumeration dataType, DataObjectContainer container)
            : base(internalName, container)
        {
            InternalName = internalName;
            DisplayText = displayText;
            PhysicalType = physicalType;
            DataType = dataType;
        }

        public string InternalName { get; private set; }
        public string DisplayText { get; set; }
        public string PhysicalType { get; set; }
        public DataTypeEnumeration DataType { get; set; }
    }
}
