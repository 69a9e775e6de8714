/*
 * Copies a journal file into a meshing cell's Fluent directory and stores the copy as the
 * TGridData's UpdateJournalFile. IsJOUFileRegistered reports whether one is set.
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
    /// <summary>Registers the journal a meshing (TGrid) cell replays on update; an empty path unregisters it.</summary>
    [Command("RegisterUpdateJournalFile", Namespace = "Fluent")]
    public class RegisterUpdateJournalFileCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true)]
        public string FilePath;

        public void Execute(IFullContext context)
        {
            TGridData tgrid = Utilities.GetFluentTGridObject(Container, context);
            // A null or empty FilePath copies nothing and stores string.Empty, which
            // IsJOUFileRegistered reads as unregistered. A meshing cell has no setup, so the
            // directory is that of the cell's own system.
            string path = string.IsNullOrEmpty(FilePath) ? string.Empty : Utilities.CopyIntoCell(context, Container, FilePath);
            using (context.ContainerWriteLock(Container))
            {
                tgrid.UpdateJournalFile = path;
            }
        }

        public static void InvokeAndWait(IFullContext context, DataContainerReference Container, string FilePath)
        {
            context.InvokeAsync(new RegisterUpdateJournalFileCommand { Container = Container, FilePath = FilePath }).Wait();
        }
    }
}
