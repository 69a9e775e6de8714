/*
 * Starts a Fluent process for a setup cell, or for the setup behind a solution cell, unless one is
 * already alive. It then prepares the process in a fixed order: unlock or batch mode, licence,
 * startup Scheme file, then case. GetSetup resolves a cell to its single SetupData, and
 * StopCommand uses it too. InvokeAndWait runs the command and blocks until it ends.
 */
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Fluent.Cortex;
using Melmedex.Fluent.Data;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.Fluent.Commands
{
    /// <summary>
    /// Launches Fluent for a setup cell in the cell's Fluent directory and connects to it. Shown
    /// (Interactive) the solver's interface is unlocked for the user; hidden, it runs in batch mode
    /// and stays locked.
    /// </summary>
    [Command("Edit", Namespace = "Fluent")]
    public class EditCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true)]
        public bool Interactive;

        public void Execute(IFullContext context)
        {
            SetupData setup = GetSetup(context.Project, Container);
            // A solver that is already attached and still alive is reused as it is: no second
            // process starts, and its mode, Scheme file and case are left unchanged.
            if (setup.Communicator != null && setup.Communicator.IsEditorAlive)
            {
                return;
            }
            string workingDirectory = Utilities.GetFluentDirectory(context, Container);
            FluentCommunicator communicator = new FluentCommunicator(setup, context);
            // The first argument is true exactly when the solver is hidden, and the edit mode
            // follows Interactive in the same way; both lists are passed empty.
            communicator.StartClient(!Interactive, Interactive ? LauncherEditMode.ShowEditor : LauncherEditMode.DoNotShowEditor, true,
                workingDirectory, new List<string>(), new List<string>());
            if (Interactive)
            {
                communicator.UnlockApplication();
            }
            else
            {
                communicator.SetBatchMode();
            }
            // The licence is acquired after the mode is set and before any Scheme or case message
            // is sent.
            communicator.AcquireLicense(context);
            // The solver starts with the setup's startup Scheme file and case.
            if (!string.IsNullOrEmpty(setup.SchemeFile))
            {
                // Backslashes become forward slashes so that none lands inside the Scheme string
                // literal, for example C:\work\init.scm is sent as (load "C:/work/init.scm").
                communicator.SendMessage("(load \"" + setup.SchemeFile.Replace("\\", "/") + "\")", "LoadSchemeFile", "Fluent could not load the Scheme file.", true);
            }
            if (!string.IsNullOrEmpty(setup.CaseFile))
            {
                // DataFile may be null, as ImportCase leaves it when only a case was imported.
                communicator.SendMessage(Melmedex.Fluent.Common.FileTypeManager.ReadCommand(setup.CaseFile, setup.DataFile), "ReadCase", "Fluent could not read the case.", true);
            }
        }

        /// <summary>
        /// Single throws where the cell holds no SetupData or more than one, so callers get an
        /// exception rather than null.
        /// </summary>
        internal static SetupData GetSetup(Project project, DataContainerReference container)
        {
            // A solution cell's solver is its setup's.
            DataContainerReference setup = container;
            // For a solution cell only SetupContainer is read, without the fallback to schematic
            // sources that Utilities.GetSetupContainer has.
            if (project.GetContainerType(container) == Addin.SolutionContainerType)
            {
                setup = ((DataObjectContainer)project.GetContainerObject(container, "Fluent")).GetDataObjectsByType<SolutionData>().Single().SetupContainer;
            }
            return ((DataObjectContainer)project.GetContainerObject(setup, "Fluent")).GetDataObjectsByType<SetupData>().Single();
        }

        public static void InvokeAndWait(IFullContext context, DataContainerReference Container, bool Interactive)
        {
            context.InvokeAsync(new EditCommand { Container = Container, Interactive = Interactive }).Wait();
        }
    }
}
