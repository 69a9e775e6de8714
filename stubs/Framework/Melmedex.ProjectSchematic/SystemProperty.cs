// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ProjectSchematic
{
    /// <summary>Names of a system entity's properties.</summary>
    public static class SystemProperty
    {
        /// <summary>The system's components.</summary>
        public const string Components = "Components";
    }
}
