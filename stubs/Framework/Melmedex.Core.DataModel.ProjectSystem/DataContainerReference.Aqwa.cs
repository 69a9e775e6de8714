// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Framework;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class DataContainerReference
    {
        /// <summary>Whether the session's project still holds the container.</summary>
        public bool IsAlive
        {
            get { return Session.Current.Project.HasContainer(this); }
        }

        /// <summary>The container's type, from the session's project.</summary>
        public string Type
        {
            get { return Session.Current.Project.GetContainerType(this); }
        }
    }
}
