// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Addins.Infrastructure.Solving.Interfaces;

namespace Melmedex.Addins.Infrastructure.Solving.Xml
{
    /// <summary>The commands file a solver task hands its solver.</summary>
    public partial class CommandsXmlFileWrapper
    {
    }

    /// <summary>A commands file without commands.</summary>
    public partial class EmptyCommandsXmlFile : CommandsXmlFileWrapper
    {
        public EmptyCommandsXmlFile(string solverName, ISolutionSettingsEntityProvider solutionSettings) { }
    }
}
