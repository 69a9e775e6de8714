using System;

namespace Melmedex.DesignXplorer.DataModel
{
    #region Entity Properties

    /// <summary>
    /// Entity properties of the Entity DOE.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static class DOEModelDataObjectEntityProperties
    {
        /// <summary>
        /// The DOEType.
        /// </summary>
        public const string DOEType = "DOEType";

        /// <summary>
        /// The Method Name.
        /// </summary>
        public const string MethodName = "MethodName";

        /// <summary>
        /// The CCD type flag in the configuration.
        /// </summary>
        public const string CCDType = "CCDType";

        /// <summary>
        /// The CCD Template name in the configuration.
        /// </summary>
        public const string CCDTemplateType = "CCDTemplateType";

        /// <summary>
        /// The OSFD type flag in the configuration.
        /// </summary>
        public const string OSFDType = "OSFDType";

        /// <summary>
        /// Maximum number of optimization cycles the generator can perform in the configuration.
        /// </summary>
        public const string MaxNumCycles = "MaxNumCycles";

        /// <summary>
        /// The SampType flag to tell which type of sampling (LHS or Quasi Random) to use in the configuration.
        /// </summary>
        public const string SampType = "SampType";

        /// <summary>
        /// The NumSamp number in the configuration.
        /// </summary>
        public const string NumSamp = "NumSamp";

        /// <summary>
        /// The total number of design points .
        /// </summary>
        public const string TotalNumSamp = "TotalNumSamp";

        /// <summary>
        /// Random generator seed to use in the configuration.
        /// </summary>
        public const string RandomSeedGenerator = "RandomSeedGenerator";

        /// <summary>
        /// Random generator seed specificed in the configuration.
        /// </summary>
        public const string RandomGeneratorSeed = "RandomGeneratorSeed";

        /// <summary>
        /// Defines the minimum number of design points per discrete combination. 
        /// </summary>
        public const string MinimumNumberOfDPsPerCombination = "MinimumNumberOfDPsPerCombination";

        /// <summary>
        /// The Method.
        /// </summary>
        public const string Method = "Method";

        /// <summary>
        /// Is the table empty.
        /// </summary>
        public const string EmptyTable = "EmptyTable";
    }

    #endregion
}
