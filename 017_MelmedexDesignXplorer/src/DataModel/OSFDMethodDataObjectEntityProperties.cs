namespace Melmedex.DesignXplorer.DataModel
{
    using System.CodeDom.Compiler;

    /// <summary>
    /// Container for all EntityProperties constants.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class OSFDMethodDataObjectEntityProperties
    {
        /// <summary>
        /// The OSFDType property constant.
        /// </summary>
        public const string OSFDType = "OSFDType";
        /// <summary>
        /// The MaxNumCycles property constant.
        /// </summary>
        public const string MaxNumCycles = "MaxNumCycles";
        /// <summary>
        /// The SampType property constant.
        /// </summary>
        public const string SampType = "SampType";
        /// <summary>
        /// The NumSamp property constant.
        /// </summary>
        public const string NumSamp = "NumSamp";
        /// <summary>
        /// The Random Generator Seed property constant.
        /// </summary>
        public const string RandomGeneratorSeed = "RandomGeneratorSeed";
    }


}
