/*
 * Sets on the SetupData of a cell's setup whether the solver reports warnings while it reads the
 * case, and blocks in InvokeAndWait until that is done.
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
    /// <summary>Says whether the solver of a cell's setup reports the warnings of reading the case.</summary>
    [Command("EnableWarningsDuringReadCase", Namespace = "Fluent")]
    public class EnableWarningsDuringReadCase : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public bool Enable;

        public void Execute(IFullContext context)
        {
            // A solution cell maps to its setup, and a cell of neither kind maps to null;
            // GetFluentSetupObject then yields null and nothing is set.
            SetupData setup = Utilities.GetFluentSetupObject(Utilities.GetSetupContainer(context, Container), context);
            if (setup != null) setup.WarningsDuringReadCase = Enable;
        }

        public static void InvokeAndWait(IFullContext context, DataContainerReference Container, bool Enable)
        {
            context.InvokeAsync(new EnableWarningsDuringReadCase { Container = Container, Enable = Enable }).Wait();
        }
    }
}
