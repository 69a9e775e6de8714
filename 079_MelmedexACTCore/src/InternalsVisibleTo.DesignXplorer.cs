using System.Runtime.CompilerServices;

// The DesignXplorer add-in overrides the extension API's internal members (its ExtensionApi).
[assembly: InternalsVisibleTo("Melmedex.DesignXplorer")]
