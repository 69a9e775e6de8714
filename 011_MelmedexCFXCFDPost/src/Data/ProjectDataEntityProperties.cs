using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.CFX.CFDPost.Data
{

    /// <summary>
    ///  Contains names for DataProperties associated with the CFDResultsProvider Data Entity
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static class CFDResultsProviderEntityProperties
    {
        /// <summary>
        /// Data property name "PostStateFile".
        /// </summary>     
        public const string PostStateFile = @"PostStateFile";
    }

    /// <summary>
    ///  Contains names for DataProperties associated with the CFDResultsSource Data Entity
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static class CFDResultsSourceEntityProperties
    {
        /// <summary>
        /// Data property name "LastResultsID".
        /// </summary>     
        public const string LastResultsID = @"LastResultsID";
    }
}
