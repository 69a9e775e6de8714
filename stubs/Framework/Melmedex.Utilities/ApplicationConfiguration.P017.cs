// Stand-in of the host framework (see README): written from part 017's calls.
namespace Melmedex.Utilities
{
    public partial class ApplicationConfiguration
    {
        /// <summary>Whether the developers' functions are shown: not in this host (a user's installation).</summary>
        public bool EnableDevelopmentFunctionality { get { return false; } }
    }
}
