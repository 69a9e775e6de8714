/*
 * Holds shared string constants: a display name, a temporary container's type name and name, and
 * three name prefixes.
 */
namespace Melmedex.MultiphysicsCoupling.Wrappers
{

    internal static class SCWrapperConstants
    {
        public const string ExtDataParticipantDisplayName = "External Data Participant";
        public const string TempCDIContainerTypeName = "ignore:TempExtDataCDIContainer";
        public const string TempCDIContainerName = "TempExtDataCDIContainer";

        /// <summary>
        /// Every LocalMappingVariableType member name begins with this prefix.
        /// </summary>
        public const string MapperPhysicalTypePrefix = "MappingTransfer";
        public const string ExtDataVarPrefix = "ExtDataVar";
        public const string ExtDataRegPrefix = "ExtDataReg";
    }

}
