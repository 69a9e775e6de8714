/*
 * Picks a quick-help identifier for a cell, based on whether the container has an input mesh and
 * then on whether the component state is up to date.
 */
namespace Melmedex.FEModeler.Core.Queries
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.ProjectSchematic;
    using Melmedex.ProjectSchematic.Queries;
    using System.Diagnostics.CodeAnalysis;

    public static class CellQuickHelpIdHelper
    {
        static CellQuickHelpIdHelper()
        {
        }

        public static string Retrieve(IQueryContext context, DataContainerReference container, ComponentState defaultState)
        {
            // The mesh check comes first, so a container without an input mesh gets this
            // identifier even when its state is up to date.
            if (!Addin.HasAtLeastOneInputMesh(context, container))
            {
                return "wb2qh_FEMedrq";
            }
            if (defaultState.State == Melmedex.ProjectSchematic.State.UpToDate)
            {
                return "wb2qh_FEMudrq";
            }
            // Reached when a mesh exists but the state is not up to date.
            return string.Empty;
        }
    }
}
