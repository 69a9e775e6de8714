// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure
{
    /// <summary>Entity type names of the project schematic that add-ins look up.</summary>
    public static class Constants
    {
        public const string szSystemType = "System";
    }
}
