namespace Melmedex.MELMEDEX.GUI
{
    /// <summary>
    /// Names of the core add-in's container, entity and setup properties, and of the recently used
    /// file lists, that the GUI operations refer to.
    /// </summary>
    internal static class AddinConstants
    {
        public const string ContainerDataReferenceMelmedexSetup = "Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup";
        public const string EntityType_MapdlSetup = "MapdlSetup";
        public const string GPUAcceleratorNone = "None";
        public const string RecentlyUsedFileType_MelmedexInputFile = "MELMEDEXInputFile";
        public const string RecentlyUsedFileType_MelmedexReferenceFile = "MELMEDEXReferenceFile";
        public const string SetupDataObjectPropertyGPUAccelerator = "GPUAccelerator";
        public const string SetupDataObjectPropertyGraphics = "Graphics";
        public const string SetupDataObjectPropertyLicense = "License";
        public const string SetupDataObjectPropertyUnitSystem = "UnitSystem";
        public const string UnitSystemDataObjectPropertyUnitSystemName = "UnitSystemName";
    }
}
