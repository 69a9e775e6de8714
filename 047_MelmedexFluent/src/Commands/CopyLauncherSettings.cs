/*
 * Copies one cell's RunSettings onto another cell under the target's write lock. Without Target, a
 * setup cell copies to its solution cell and any other cell copies to its setup cell. When no such
 * cell exists, the command throws.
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
    /// <summary>Copies a cell's launcher settings to the other cell of its system: a setup's to its solution, a solution's to its setup (or to the Target cell given).</summary>
    [Command("CopyLauncherSettings", Namespace = "Fluent")]
    public class CopyLauncherSettings : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true)]
        public DataContainerReference Target;

        public void Execute(IFullContext context)
        {
            // Example: Container is a setup cell and Target is null, so target becomes its
            // solution cell; for a solution cell it would become the setup cell.
            DataContainerReference target = Target ?? (Utilities.IsFluentSetupContainer(Container, context)
                ? Utilities.GetSolutionContainer(context, Container) : Utilities.GetSetupContainer(context, Container));
            // This InvalidOperationException means no Target was given and no partner cell was
            // found.
            if (target == null) throw new InvalidOperationException("The cell has no other Fluent cell to copy its launcher settings to.");
            RunSettings source = Utilities.GetRunSettings(Container, context);
            RunSettings destination = Utilities.GetRunSettings(target, context);
            using (context.ContainerWriteLock(target))
            {
                // Only the target container is write-locked here; CopyFrom writes source's
                // settings into destination.
                destination.CopyFrom(source);
            }
        }

        public static void InvokeAndWait(IFullContext context, DataContainerReference Container, DataContainerReference Target)
        {
            context.InvokeAsync(new CopyLauncherSettings { Container = Container, Target = Target }).Wait();
        }
    }
}
