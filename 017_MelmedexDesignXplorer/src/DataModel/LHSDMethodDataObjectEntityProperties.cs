namespace Melmedex.DesignXplorer.DataModel
{
    using System.CodeDom.Compiler;

    /// <summary>
    /// Container for all EntityProperties constants.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class LHSDMethodDataObjectEntityProperties
    {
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
