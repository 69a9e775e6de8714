// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Addins.Infrastructure.Solving.Interfaces;

namespace Melmedex.Addins.Infrastructure.Solving.Xml
{
    public partial class EmptyCommandsXmlFile
    {
        /// <summary>A commands file without commands, for a solver that takes its input some other way.</summary>
        public EmptyCommandsXmlFile(string solverName, ISolutionSettingsEntityProvider solutionSettings, bool solverTakesInputFile)
            : this(solverName, solutionSettings) { }
    }
}
