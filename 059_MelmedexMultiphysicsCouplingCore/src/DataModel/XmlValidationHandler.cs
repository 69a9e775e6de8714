namespace Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects
{
    using System;
    using System.Linq;
    using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants;
    using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;

    /// <summary>
    /// Checks regions and variables against what the coupling input file can carry: surface and
    /// volume regions, and the physical types of SCConstants.PhysTypeDict.
    /// </summary>
    internal sealed class XmlValidationHandler
    {
        private static readonly XmlValidationHandler instance = new XmlValidationHandler();

        private XmlValidationHandler()
        {
        }

        internal static XmlValidationHandler GetInstance()
        {
            return instance;
        }

        internal bool IsValidTopology(SystemCouplingRegion region)
        {
            return region != null && (region.Topology == TopologyType.Surface || region.Topology == TopologyType.Volume);
        }

        internal bool IsValidPhysicalType(SystemCouplingVariable variable)
        {
            return variable != null && FindPhysicalType(variable.PhysicalType) != null;
        }

        /// <summary>The physical type as the input file spells it, or the given text when it is not one.</summary>
        internal string GetValidPhysicalTypeString(string physicalType)
        {
            return FindPhysicalType(physicalType) ?? physicalType;
        }

        private static string FindPhysicalType(string physicalType)
        {
            if (physicalType == null)
            {
                return null;
            }
            return SCConstants.PhysTypeDict
                .Where(entry => entry.Key != SCConstants.PhysTypeEnum.Unknown)
                .Select(entry => entry.Value)
                .FirstOrDefault(name => string.Equals(name.Replace(" ", string.Empty), physicalType.Replace(" ", string.Empty), StringComparison.OrdinalIgnoreCase));
        }
    }
}
