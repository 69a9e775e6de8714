using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.EKM.Models;

namespace Melmedex.EKM.Commands
{
    /// <summary>
    /// Hidden from the interface; Name must be set by the caller before running.
    /// </summary>
    [CommandAttribute("RemoveConnection")]
    [UIHidden(true)]
    [CommandInternalAttribute]
    public class RemoveConnectionCommand : ICommand
    {
        /// <summary> 
        /// Required parameter. Name of the Connection to be deleted.
        /// </summary>
        [Parameter]
        public string Name;

        /// <summary>
        /// Executing code.
        /// </summary>
        /// <param name="context">The context for invoking commands.</param>
        public void Execute(IFullContext context)
        {
            // Name is passed as given, with no null or empty check here.
            RepositoryModel.Instance.DeleteConnection(Name);
        }
    };
};
