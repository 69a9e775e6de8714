// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>The properties of the system a container belongs to; empty for a cell outside any system.</summary>
    [Query("GetSystemPropertiesForContainer", Namespace = "Schematic")]
    public partial class GetSystemPropertiesForContainerQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true)]
        public Output<ReadOnlyCollection<SystemEnvironmentInformation>> Environment;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<SystemPropertyDictionary> Properties;

        public void Execute(IQueryContext context)
        {
            SystemEntity system = Schematic.SystemOf(context.Project, Container);
            SystemPropertyDictionary properties = system == null ? new SystemPropertyDictionary() : new SystemPropertyDictionary(system.Properties);
            Output.SetIfNotNull(Properties, properties);
            Output.SetIfNotNull(Environment, new List<SystemEnvironmentInformation>().AsReadOnly());
        }

        public static SystemPropertyDictionary InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, Output<ReadOnlyCollection<SystemEnvironmentInformation>> Environment)
        {
            GetSystemPropertiesForContainerQuery query = new GetSystemPropertiesForContainerQuery();
            query.Container = Container;
            query.Environment = Environment;
            query.Properties = new Output<SystemPropertyDictionary>();
            context.InvokeAsync(progressMonitor, query).Wait();
            return query.Properties.Get();
        }
    }
}
