namespace Melmedex.Meshing.Core
{
    public static partial class SimDataModelHelper
    {
        /// <summary>Names of the data objects and entity types the helper creates.</summary>
        public const string szMechanicalModelType = "MechanicalModel";
        public const string szModelId = "ModelId";
        public const string szOutputsGeneratedManagerObject = "OutputsGeneratedManagerObject";
        public const string szLegacyDataBaseResumeData = "LegacyDataBaseResumeData";
    }
}
