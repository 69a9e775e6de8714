/*
 * Exposes Utilities.GetSetupContainer as a query that maps a Fluent cell to its setup cell.
 * Execute passes the lookup result through unchanged, null included. InvokeAndWait runs the query
 * on the context and blocks until the reference is available.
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
    /// <summary>The setup cell a solution cell solves (the cell itself for a setup).</summary>
    [Query("GetSetupContainer", Namespace = "Fluent")]
    public class GetSetupContainer : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataContainerReference> Setup;

        public void Execute(IQueryContext context)
        {
            // GetContainerState, GetExecutionStatus and the other queries here call this same
            // Utilities method directly, so they and this query agree on which cell is the setup.
            Output.SetIfNotNull(Setup, Utilities.GetSetupContainer(context, Container));
        }

        public static DataContainerReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetSetupContainer query = new GetSetupContainer { Container = Container, Setup = new Output<DataContainerReference>() };
            context.InvokeAsync(query).Wait();
            return query.Setup.Get();
        }
    }
}
