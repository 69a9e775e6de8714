// Stand-in of the host framework (see README): written from part 017's calls.
namespace Melmedex.Core.Persistence
{
    /// <summary>What a project is loaded or saved for: the project file itself, or a refresh of the views from it.</summary>
    public enum PersistenceContextUsage
    {
        Project,
        ViewRefresh
    }

    public partial class PersistenceContext
    {
        /// <summary>What the load or save is for; this host loads and saves the project itself.</summary>
        public PersistenceContextUsage ContextUsage { get; set; }
    }
}
