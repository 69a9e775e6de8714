namespace Melmedex.EngineeringData.Utilities
{
    public enum EngineeringDataType
    {
        /// <summary>
        /// Zero, so a default-initialised value reads as Unknown rather than as a real kind.
        /// </summary>
        Unknown = 0,
        Material = 1,
        Load = 2,
        BeamSection = 3,
        Mixture = 4,
        // The names other parts use for the same kinds (joined here: one enum).
        MaterialDataSource = Material,
        Materials = Material,
        Loads = Load,
        Beam = BeamSection,
        Section = BeamSection,
        // Kinds of data sources that are no material, load or section.
        File = 5,
        Domain = 6,
        library = 7
}
}
