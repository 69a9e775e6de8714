// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>
    /// Whether another operation (an update in the background) holds the system. The stand-in runs
    /// the journal's commands one after the other, so no other operation holds it.
    /// </summary>
    [Query("IsSystemInUse", Namespace = "Schematic")]
    public partial class IsSystemInUseQuery : IQuery
    {
        [Parameter]
        public DataReference System;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<bool> InUse;

        public void Execute(IQueryContext context)
        {
            Output.SetIfNotNull(InUse, false);
        }

        public static bool InvokeAndWait(IQueryContext context, DataReference System)
        {
            var query = new IsSystemInUseQuery { System = System, InUse = new Output<bool>() };
            context.InvokeAsync(query).Wait();
            return query.InUse.Get();
        }
    }
}
