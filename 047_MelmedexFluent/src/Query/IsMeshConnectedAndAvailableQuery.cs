/*
 * Decides whether a cell's setup has a mesh source: either a case file recorded on the setup, or
 * at least one upstream connection object. The cell is resolved to its setup first, so asking on a
 * solution cell answers for that cell's setup.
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
    /// <summary>Whether a setup cell has a mesh to start the solver with: a case imported, or a mesh from the cells upstream of it.</summary>
    [Query("IsMeshConnectedAndAvailable", Namespace = "Fluent")]
    public class IsMeshConnectedAndAvailableQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<bool> Available;

        public void Execute(IQueryContext context)
        {
            SetupData setup = Utilities.GetFluentSetupObject(Utilities.GetSetupContainer(context, Container), context);
            // Example: an empty CaseFile with one upstream connection gives true, while an empty
            // CaseFile with a null or empty list gives false. A missing setup gives false, not an
            // exception. The case file path is not checked on disk.
            bool available = setup != null && (!string.IsNullOrEmpty(setup.CaseFile)
                || (setup.UpstreamConnectionObjects != null && setup.UpstreamConnectionObjects.Count > 0));
            Output.SetIfNotNull(Available, available);
        }

        public static bool InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            IsMeshConnectedAndAvailableQuery query = new IsMeshConnectedAndAvailableQuery { Container = Container, Available = new Output<bool>() };
            context.InvokeAsync(query).Wait();
            return query.Available.Get();
        }
    }
}
