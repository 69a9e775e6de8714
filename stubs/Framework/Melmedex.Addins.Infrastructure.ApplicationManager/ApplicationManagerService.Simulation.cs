// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Diagnostics;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.ApplicationManager
{
    public partial class ApplicationManagerService
    {
        /// <summary>The application shown for one container now belongs to another (a cell replaced by its copy).</summary>
        public void ChangeContainerForApplication(DataContainerReference source, DataContainerReference destination)
        {
            Process process;
            if (!shown.TryGetValue(source, out process))
                return;
            shown.Remove(source);
            shown[destination] = process;
        }
    }
}
