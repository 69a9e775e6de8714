// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Framework;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class DataContainerReference
    {
        /// <summary>The container's type in the session's project; null once the container is gone.</summary>
        public string Type
        {
            get
            {
                IDataContainer container = Session.Current.Project.FindContainer(this);
                return container == null ? null : container.Type;
            }
        }
    }
}
