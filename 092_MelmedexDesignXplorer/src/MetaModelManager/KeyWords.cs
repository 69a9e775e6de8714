namespace Melmedex.DesignXplorer.MetaModelManager
{
    /// <summary>Names of the settings of a design of experiments in the engine. Not in the code base: written from the calls of 017, each name its own key.</summary>
    public static class KeyWords
    {
        public const string ID_CCD_TEMPLATE_TYPE = "ID_CCD_TEMPLATE_TYPE";
        public const string ID_CCD_TYPE = "ID_CCD_TYPE";
        public const string ID_CUSTOM_MAX_NUM_SAMPLES = "ID_CUSTOM_MAX_NUM_SAMPLES";
        public const string ID_MaxDPsPerSurface = "ID_MaxDPsPerSurface";
    }
}
