/*
 * Resolves a repository file reference to its local path and hands that path to ImportCase, which
 * does all the checking, copying and recording.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Fluent.Common;
using Melmedex.Fluent.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Melmedex.Fluent.Commands
{
    /// <summary>Imports a case kept in a repository (its local copy) into a setup cell, as ImportCase does.</summary>
    [Command("ImportRepositoryFile", Namespace = "Fluent")]
    public class ImportRepositoryFileCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public DataReference RepositoryFile;

        [Parameter(IsOptional = true)]
        public FileType FileType;

        public void Execute(IFullContext context)
        {
            // The LocalLocation property is cast to string, and ImportCase receives whatever path
            // it holds.
            string path = (string)context.Project.GetProperty(RepositoryFile, "LocalLocation");
            // ImportCase runs as its own command and is awaited from within this Execute. FileType
            // passes through unchanged, so with CaseAndData the data file is looked for next to
            // the local copy.
            ImportCaseCommand.InvokeAndWait(context, Container, path, FileType);
        }

        public static void InvokeAndWait(IFullContext context, DataContainerReference Container, DataReference RepositoryFile, FileType FileType)
        {
            context.InvokeAsync(new ImportRepositoryFileCommand { Container = Container, RepositoryFile = RepositoryFile, FileType = FileType }).Wait();
        }
    }
}
