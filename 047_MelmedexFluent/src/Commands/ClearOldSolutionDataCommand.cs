/*
 * Deletes the files listed in a Fluent solution cell's OldSolutionFiles. Under the container's
 * write lock it copies the list and empties it, and it deletes the files after the lock is
 * released.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Fluent.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Melmedex.Fluent.Commands
{
    /// <summary>Deletes the data files of earlier solutions the solution cell kept.</summary>
    [Command("ClearOldSolutionData", Namespace = "Fluent")]
    public class ClearOldSolutionDataCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            SolutionData solution = Utilities.GetFluentSolutionObject(Container, context);
            List<string> old;
            using (context.ContainerWriteLock(Container))
            {
                // The copy is taken before Clear, so the loop below still has the paths once the
                // stored list is empty.
                old = new List<string>(solution.OldSolutionFiles);
                solution.OldSolutionFiles.Clear();
            }
            foreach (string file in old)
            {
                // Paths whose files are already gone are skipped. The stored list was cleared
                // anyway, so they are not tried again.
                if (File.Exists(file)) File.Delete(file);
            }
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            context.InvokeAsync(new ClearOldSolutionDataCommand { Container = Container }).Wait();
        }
    }
}
