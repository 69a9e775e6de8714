namespace Melmedex.CFX.CFXCore
{
  /// <summary>
  /// The names of the add-in's container and entity types, as the commands and GUI operations name
  /// them.
  /// </summary>
  public partial class CFXCoreAddin
  {
    internal const string CFXSetupContainerTypeString = "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer";
    internal const string CFXSolutionContainerTypeString = "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer";
    internal const string CFXSetupPropertiesType = PhysicsImplementationType;
    internal const string CFXSolutionPropertiesType = ResultsImplementationType;

    /// <summary>The setup properties' member holding the case file.</summary>
    internal const string CaseFilePropertyName = "CaseFile";

    /// <summary>The solution container type.</summary>
    internal static class CFXSolutionContainer
    {
      internal const string DataContainerType = CFXSolutionContainerTypeString;
    }
  }
}
