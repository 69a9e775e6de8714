// Stand-in of the host framework (see README): whether the container still exists, and its type, in the
// session's project; written from the EngineeringData callers.
using Melmedex.Core.Framework;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class DataContainerReference
    {
        public bool IsAlive
        {
            get { return Session.Current.Project.FindContainer(this) != null; }
        }

        public string Type
        {
            get { return Session.Current.Project.FindContainer(this)?.Type; }
        }
    }
}
