/*
 * Copies a case file into a setup cell's Fluent directory, and for CaseAndData also the data file
 * found beside the source. It records both paths on the SetupData under the container's write
 * lock, registers the copies with the project and sends a read to the solver if one is alive. A
 * missing data file throws before anything is recorded, though the case copy is already in the
 * directory.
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
    /// <summary>Imports a case (or a case and its data file beside it) into a setup cell: the file is copied into the cell's working directory, registered with the project and read by the solver when it next starts (at once where it runs).</summary>
    [Command("ImportCase", Namespace = "Fluent")]
    public class ImportCaseCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public string FilePath;

        [Parameter(IsOptional = true)]
        public FileType FileType;

        public void Execute(IFullContext context)
        {
            SetupData setup = Utilities.GetFluentSetupObject(Container, context);
            // This check comes before any copy is made, so a wrong cell leaves the directory as it
            // was.
            if (setup == null) throw new ArgumentException("Not a Fluent setup cell: " + Container, "Container");
            string caseFile = Utilities.CopyIntoCell(context, Container, FilePath);
            string dataFile = null;
            if (FileType == FileType.CaseAndData)
            {
                // The data file is looked for next to the source case, not next to the copy.
                string beside = FileTypeManager.GetDataFileOfCase(FilePath);
                if (!File.Exists(beside)) throw new FileNotFoundException("The case's data file is missing.", beside);
                dataFile = Utilities.CopyIntoCell(context, Container, beside);
            }
            using (context.ContainerWriteLock(Container))
            {
                setup.CaseFile = caseFile;
                // Without CaseAndData, DataFile is reset to null, so a data file from an earlier
                // import is not read with the new case.
                setup.DataFile = dataFile;
            }
            setup.RegisterAndAssociateFile(context, caseFile, null);
            if (dataFile != null) setup.RegisterAndAssociateFile(context, dataFile, null);
            if (setup.Communicator != null && setup.Communicator.IsEditorAlive)
            {
                // A running solver reads the copies at once; otherwise EditCommand reads them the
                // next time it starts the solver.
                setup.Communicator.SendMessage(FileTypeManager.ReadCommand(caseFile, dataFile), "ImportCase", "Fluent could not read the case.", true);
            }
        }

        public static void InvokeAndWait(IFullContext context, DataContainerReference Container, string FilePath, FileType FileType)
        {
            context.InvokeAsync(new ImportCaseCommand { Container = Container, FilePath = FilePath, FileType = FileType }).Wait();
        }
    }
}
