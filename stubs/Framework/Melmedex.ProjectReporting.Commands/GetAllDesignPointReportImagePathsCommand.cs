// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectReporting.Commands
{
    /// <summary>
    /// The report images of the design points: container name, then design point, then image name and path.
    /// This host's design-point updates write no report images, so there are none to list.
    /// </summary>
    public static class GetAllDesignPointReportImagePathsCommand
    {
        public static Dictionary<string, Dictionary<DataReference, Dictionary<string, string>>> InvokeAndWait(IProtectedContext context)
        {
            return new Dictionary<string, Dictionary<DataReference, Dictionary<string, string>>>();
        }
    }
}
