using System.CodeDom.Compiler;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

namespace Melmedex.CFX.CFXCore.Data
{
    /// <summary>
    /// This class stores a list of all of the properties that are defined on the CFXSolverRunEntity.
    /// These properties are available for debugging queries, but are likely not helpful in the undermining
    /// data model.  The properties in this class are *differently cased* than the properties on the data
    /// model so that they can be distinguished from one another.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    [SuppressMessage("Microsoft.Maintainability", "CA1724:TypeNamesShouldNotMatchNamespaces", Justification="This class has been generated to follow a known pattern as part of our codegen.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1052:StaticHolderTypesShouldBeSealed", Justification="This class has been generated to follow a known pattern as part of our codegen.")]
    public static class CFXSolverRunEntityProperties
{
    /// <summary>
    /// The property name of the CFXSolverRunEntity.ResultsFile property.
    /// </summary>
    public const string ResultsFile = "ResultsFile";

    /// <summary>
    /// The property name of the CFXSolverRunEntity.OutFile property.
    /// </summary>
    public const string OutFile = "OutFile";

    /// <summary>
    /// The property name of the CFXSolverRunEntity.ExtendedFiles property.
    /// </summary>
    public const string ExtendedFiles = "ExtendedFiles";

    /// <summary>
    /// The property name of the CFXSolverRunEntity.MELMEDEXFile property.
    /// </summary>
    public const string MELMEDEXFile = "MELMEDEXFile";

    /// <summary>
    /// The property name of the CFXSolverRunEntity.MELMEDEXRestartDB property.
    /// </summary>
    public const string MELMEDEXRestartDB = "MELMEDEXRestartDB";

    /// <summary>
    /// The property name of the CFXSolverRunEntity.BakResultsFile property.
    /// </summary>
    public const string BakResultsFile = "BakResultsFile";

    /// <summary>
    /// The property name of the CFXSolverRunEntity.Imported property.
    /// </summary>
    public const string Imported = "Imported";
}
}
