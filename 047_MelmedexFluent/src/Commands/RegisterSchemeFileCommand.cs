/*
 * Copies a Scheme file into a setup cell's Fluent directory and stores the copy as SchemeFile,
 * which EditCommand loads each time it starts the solver.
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
    /// <summary>Registers the Scheme file a setup cell's solver loads when it starts; an empty path unregisters it.</summary>
    [Command("RegisterSchemeFile", Namespace = "Fluent")]
    public class RegisterSchemeFileCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true)]
        public string FilePath;

        public void Execute(IFullContext context)
        {
            SetupData setup = Utilities.GetFluentSetupObject(Container, context);
            // A null or empty FilePath copies nothing and stores an empty string, which
            // EditCommand treats as no Scheme file. A solver that is already running does not load
            // the new file.
            string path = string.IsNullOrEmpty(FilePath) ? string.Empty : Utilities.CopyIntoCell(context, Container, FilePath);
            using (context.ContainerWriteLock(Container))
            {
                setup.SchemeFile = path;
            }
        }

        public static void InvokeAndWait(IFullContext context, DataContainerReference Container, string FilePath)
        {
            context.InvokeAsync(new RegisterSchemeFileCommand { Container = Container, FilePath = FilePath }).Wait();
        }
    }
}
