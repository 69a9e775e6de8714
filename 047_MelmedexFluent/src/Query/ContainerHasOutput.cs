/*
 * Answers whether a Fluent cell has output to pass downstream, choosing the test by the kind of
 * cell: setup first, then solution, and every other cell is treated as a meshing cell.
 * InvokeAndWait supplies its own Output, runs the query to the end and returns the stored flag.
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
    /// <summary>Whether a Fluent cell holds what it hands on: a setup its case, a solution its final data, a meshing cell its mesh.</summary>
    [Query("ContainerHasOutput", Namespace = "Fluent")]
    public class ContainerHasOutput : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<bool> HasOutput;

        public void Execute(IQueryContext context)
        {
            bool has;
            // A setup counts once CaseFile is non-empty. The last branch is false both where the
            // container holds no TGrid data and where its mesh is still null.
            if (Utilities.IsFluentSetupContainer(Container, context)) has = !string.IsNullOrEmpty(Utilities.GetFluentSetupObject(Container, context).CaseFile);
            else if (Utilities.IsFluentSolutionContainer(Container, context)) has = Utilities.IsFinalDataExist(context, Container);
            else has = Utilities.GetFluentTGridObject(Container, context) != null && Utilities.GetFluentTGridObject(Container, context).TGridMesh != null;
            Output.SetIfNotNull(HasOutput, has);
        }

        public static bool InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            ContainerHasOutput query = new ContainerHasOutput { Container = Container, HasOutput = new Output<bool>() };
            context.InvokeAsync(query).Wait();
            return query.HasOutput.Get();
        }
    }
}
