// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>The host's "Update" of a cell, as a journal runs it: the cell's update command with the update's options.</summary>
    [Command("UpdateComponent", Namespace = "Schematic")]
    public class UpdateComponentJournalCommand : ICommand
    {
        [Parameter]
        public DataReference Component;

        public void Execute(IFullContext context)
        {
            UpdateComponentCommand.InvokeAsync(context, Component, false, false).Wait();
        }
    }
}
