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
        Mixture = 4
}
}
