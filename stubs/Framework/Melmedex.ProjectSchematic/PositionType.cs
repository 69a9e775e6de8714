// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ProjectSchematic
{
    /// <summary>Where a new system goes in the schematic relative to another.</summary>
    public enum PositionType
    {
        BeforeTarget,
        AfterTarget,
        Below,
        Right,
        Beneath,
        Local,
        ReplaceComponent,
        End
    }
}
