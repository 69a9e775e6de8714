// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>
    /// The solver cells a coupling cell runs with: for each system whose cell feeds a cell of the
    /// coupling system, that system's cell of the same kind ("Solution") as the coupling cell.
    /// </summary>
    [Query("GetCoupledClientContainers", Namespace = "Schematic")]
    public partial class GetCoupledClientContainersQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<ReadOnlyCollection<DataContainerReference>> Containers;

        public void Execute(IQueryContext context)
        {
            Output.SetIfNotNull(Containers, ClientsOf(context, Container).AsReadOnly());
        }

        internal static List<DataContainerReference> ClientsOf(IQueryContext context, DataContainerReference server)
        {
            var clients = new List<DataContainerReference>();
            SystemEntity system = Schematic.SystemOf(context.Project, server);
            ComponentEntity serverCell = Schematic.ComponentsOf(context.Project, server).FirstOrDefault();
            if (system == null || serverCell == null) return clients;
            string kind = KindOf(serverCell);
            IEnumerable<ComponentEntity> cells = Schematic.Components(context.Project).ToList();
            foreach (ComponentEntity setup in cells.Where(c => system.ContainsContainers.Contains(c.DataContainer) && c != serverCell))
                foreach (DataContainerReference source in setup.Sources.Values.SelectMany(v => v))
                {
                    SystemEntity sourceSystem = Schematic.SystemOf(context.Project, source);
                    if (sourceSystem == null || sourceSystem == system) continue;
                    ComponentEntity client = cells.FirstOrDefault(c => sourceSystem.ContainsContainers.Contains(c.DataContainer) && Schematic.IsNamed(context.Project, c, kind));
                    if (client != null && !clients.Contains(client.DataContainer)) clients.Add(client.DataContainer);
                }
            return clients;
        }

        /// <summary>The template abbreviation of the cell, else its name.</summary>
        private static string KindOf(ComponentEntity cell)
        {
            Melmedex.Core.Addins.ComponentTemplateRecord record;
            return cell.Template != null && Melmedex.Core.Framework.Session.Current.TemplateRepository.ComponentTemplates.TryGetValue(cell.Template.BaseName, out record)
                && record.ComponentTypeAbbreviation != null ? record.ComponentTypeAbbreviation : cell.BaseName;
        }

        public static ReadOnlyCollection<DataContainerReference> InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetCoupledClientContainersQuery query = new GetCoupledClientContainersQuery { Container = Container, Containers = new Output<ReadOnlyCollection<DataContainerReference>>() };
            context.InvokeAsync(query).Wait();
            return query.Containers.Get();
        }
    }
}
