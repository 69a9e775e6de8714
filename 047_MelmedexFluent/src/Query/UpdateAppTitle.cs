/*
 * Sets the window title of the running solver behind a cell by sending a parenthesized
 * cx-set-app-title command through the setup's Communicator. It returns nothing. When there is no
 * setup, no Communicator or no live editor, it does nothing.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Fluent.Commands;
using Melmedex.Fluent.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Melmedex.Fluent.Query
{
    /// <summary>Gives the running solver of a cell the title of its window: the cell's system coordinate and name ("A:Fluent").</summary>
    [Query("UpdateAppTitle", Namespace = "Fluent")]
    public class UpdateAppTitle : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public string Title;

        public void Execute(IQueryContext context)
        {
            SetupData setup = Utilities.GetFluentSetupObject(Utilities.GetSetupContainer(context, Container), context);
            if (setup == null || setup.Communicator == null || !setup.Communicator.IsEditorAlive) return;
            // Double quotes are removed from the title because the command wraps the title in
            // quotes; for example, a title of A:"Fluent" is sent as (cx-set-app-title "A:Fluent").
            setup.Communicator.SendMessage("(cx-set-app-title \"" + Title.Replace("\"", "") + "\")", "UpdateAppTitle", "Fluent could not take the title.", true);
        }

        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, string Title)
        {
            context.InvokeAsync(new UpdateAppTitle { Container = Container, Title = Title }).Wait();
        }
    }
}
