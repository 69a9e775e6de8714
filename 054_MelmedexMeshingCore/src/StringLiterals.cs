namespace Melmedex.Meshing.Core
{
    /// <summary>
    /// Entity type, property and folder names the add-in reads by text.
    /// </summary>
    public static class StringLiterals
    {
        public const string SimulationConnection = "SimulationConnection";
        public const string MECH = "MECH";
        public const string File = "File";
        public const string Location = "Location";
        public const string UpdateCADFilePathForProjectOpen = "UpdateCADFilePathForProjectOpen";
        public const string Components = "Components";
        public const string DataContainer = "DataContainer";
    }
}
