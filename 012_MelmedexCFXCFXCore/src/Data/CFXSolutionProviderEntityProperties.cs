using System.CodeDom.Compiler;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

namespace Melmedex.CFX.CFXCore.Data
{
    /// <summary>
    /// This class stores a list of all of the properties that are defined on the CFXSolutionProviderEntity.
    /// These properties are available for debugging queries, but are likely not helpful in the undermining
    /// data model.  The properties in this class are *differently cased* than the properties on the data
    /// model so that they can be distinguished from one another.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    [SuppressMessage("Microsoft.Maintainability", "CA1724:TypeNamesShouldNotMatchNamespaces", Justification="This class has been generated to follow a known pattern as part of our codegen.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1052:StaticHolderTypesShouldBeSealed", Justification="This class has been generated to follow a known pattern as part of our codegen.")]
    public static class CFXSolutionProviderEntityProperties
{
    /// <summary>
    /// The property name of the CFXSolutionProviderEntity.ResultsFile property.
    /// </summary>
    public const string ResultsFile = "ResultsFile";

    /// <summary>
    /// The property name of the CFXSolutionProviderEntity.MResLoadOption property.
    /// </summary>
    public const string MResLoadOption = "MResLoadOption";

    /// <summary>
    /// The property name of the CFXSolutionProviderEntity.CFXResultsFile property.
    /// </summary>
    public const string CFXResultsFile = "CFXResultsFile";

    /// <summary>
    /// The property name of the CFXSolutionProviderEntity.AuxiliaryFiles property.
    /// </summary>
    public const string AuxiliaryFiles = "AuxiliaryFiles";

    /// <summary>
    /// The property name of the CFXSolutionProviderEntity.MAPDLResultsFile property.
    /// </summary>
    public const string MAPDLResultsFile = "MAPDLResultsFile";
}
}
