// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.Solving.Data
{
    /// <summary>The remote-update settings of a component that solves through the solve controller.</summary>
    public class ExtendedComponentSettingsForRsmDpUpdateEntity : Melmedex.ProjectSchematic.Data.ComponentSettingsForRsmDpUpdateEntity
    {
    }
}
