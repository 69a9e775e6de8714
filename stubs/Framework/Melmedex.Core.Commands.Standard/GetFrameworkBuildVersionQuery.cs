// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Commands;

namespace Melmedex.Core.Commands.Standard
{
    /// <summary>The framework's build version: the version of the framework assembly.</summary>
    [Query("GetFrameworkBuildVersion", Namespace = "Standard")]
    public partial class GetFrameworkBuildVersionQuery : IQuery
    {
        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<Version> Version;

        public void Execute(IQueryContext context)
        {
            Output.SetIfNotNull(Version, typeof(GetFrameworkBuildVersionQuery).Assembly.GetName().Version);
        }

        public static Version InvokeAndWait(IQueryContext context)
        {
            var query = new GetFrameworkBuildVersionQuery { Version = new Output<Version>() };
            context.InvokeAsync(query).Wait();
            return query.Version.Get();
        }
    }
}
