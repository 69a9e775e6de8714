// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ProjectSchematic
{
    /// <summary>Names the schematic is known by.</summary>
    public static partial class Constants
    {
        /// <summary>The name of the schematic's view (View.Name).</summary>
        public const string ProjectSchematicViewName = "ProjectSchematic";
    }
}
