// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        /// <summary>Whether any container of the project was changed since it was last refreshed.</summary>
        public bool IsModified()
        {
            lock (containers) return modified.Count > 0;
        }
    }
}
