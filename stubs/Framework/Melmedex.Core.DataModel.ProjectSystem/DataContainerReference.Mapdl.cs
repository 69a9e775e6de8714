// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Framework;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class DataContainerReference
    {
        /// <summary>True while the project still holds the container.</summary>
        public bool IsAlive { get { return Session.Current.Project.GetContainers().Contains(this); } }

        public string Type { get { return Session.Current.Project.GetContainerType(this); } }
    }
}
