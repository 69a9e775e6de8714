// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Framework;

namespace Melmedex.ProjectSchematic.View
{
    public partial class ProjectSchematicView
    {
        /// <summary>The project the view shows: the session's.</summary>
        public Project Project
        {
            get { return Session.Current.Project; }
        }
    }
}
