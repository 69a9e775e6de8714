// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>Names the schematic's static container.</summary>
    public static partial class CreateSchematicCommand
    {
        public const string StaticID = "Schematic";

        /// <summary>Set by tests that run without the preferences of the GUI add-ins.</summary>
        public static bool AllowPrefLoadFailures { get; set; }
    }
}
