/*
 * Exposes Utilities.GetSolutionContainer as a query, mapping a Fluent cell to its solution cell.
 * It is the counterpart of GetSetupContainer and is built the same way, with InvokeAndWait
 * blocking until the result is set.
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
    /// <summary>The solution cell that solves a setup cell (the cell itself for a solution).</summary>
    [Query("GetSolutionContainer", Namespace = "Fluent")]
    public class GetSolutionContainer : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataContainerReference> Solution;

        public void Execute(IQueryContext context)
        {
            // Whatever the lookup returns, null included, is passed to the Output unchanged; this
            // query does no checking of its own.
            Output.SetIfNotNull(Solution, Utilities.GetSolutionContainer(context, Container));
        }

        public static DataContainerReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetSolutionContainer query = new GetSolutionContainer { Container = Container, Solution = new Output<DataContainerReference>() };
            context.InvokeAsync(query).Wait();
            return query.Solution.Get();
        }
    }
}
