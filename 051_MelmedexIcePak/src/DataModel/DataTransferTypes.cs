/*
 * Holds the string names of data-transfer types that the Icepak component templates require as
 * inputs and declare as outputs.
 */
namespace Melmedex.IcePak.DataModel
{
    internal class DataTransferInputTypes
    {
        public const string GeometryFile = "Geometry";
        public const string ModelFile = "IceProModelFile";
        public const string ProjectFile = "IcePakProject";
        public const string HeatLossFile = "PrirezaHeatLossDataObject";
    }

    internal class DataTransferOutputTypes
    {
        public const string CFDResultType = "CFXSolution";
        public const string ResultsUserName = "Icepak Results";
        /// <summary>
        /// Published by the setup cell and required by the solution cell, linking the two.
        /// </summary>
        public const string IcePakSetupType = "IcePakSetup";
        public const string Results = "IcePakResults";
    }
}
