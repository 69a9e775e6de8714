// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        public void SignalFilesRefreshed(DataContainerReference container)
        {
            var objects = GetContainerObject(container, "files refreshed") as DataObjectContainer;
            if (objects != null) objects.SignalFilesRefreshed();
            SignalRefreshed(container);
        }
    }
}
