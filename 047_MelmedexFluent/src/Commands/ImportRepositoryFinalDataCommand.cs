/*
 * Resolves a repository file reference to its local path and passes it to ImportFinalData. That
 * command picks the solution cell, copies the file in, moves the earlier final data to the old
 * solution files and marks the solution up to date.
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
    /// <summary>Imports a data file kept in a repository (its local copy) as a solution cell's final data.</summary>
    [Command("ImportRepositoryFinalData", Namespace = "Fluent")]
    public class ImportRepositoryFinalDataCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public DataReference RepositoryFile;

        public void Execute(IFullContext context)
        {
            // The nested command is awaited, so this command ends only once the final data has
            // been recorded.
            ImportFinalDataCommand.InvokeAndWait(context, Container, (string)context.Project.GetProperty(RepositoryFile, "LocalLocation"));
        }

        public static void InvokeAndWait(IFullContext context, DataContainerReference Container, DataReference RepositoryFile)
        {
            context.InvokeAsync(new ImportRepositoryFinalDataCommand { Container = Container, RepositoryFile = RepositoryFile }).Wait();
        }
    }
}
