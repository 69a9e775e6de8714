// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>Gives each cell of the system whose container is gone a new container, made by its template's creating command.</summary>
    [Command("RecreateDeletedComponents", Namespace = "Schematic")]
    public partial class RecreateDeletedComponentsCommand : ICommand
    {
        [Parameter]
        public DataReference System;

        public void Execute(IFullContext context)
        {
            SystemEntity system = context.Project.Bind<SystemEntity>(System);
            foreach (ComponentEntity cell in Schematic.Components(context.Project).Where(c => c.System == System).ToList())
            {
                if (cell.DataContainer != null && context.Project.HasContainer(cell.DataContainer))
                    continue;
                var template = context.Session.TemplateRepository.ComponentTemplates[Schematic.TemplateName(cell)];
                var created = new Output<DataContainerReference>();
                ICommandBase create = (ICommandBase)Activator.CreateInstance(template.CreatingCommand);
                create.GetType().GetField("Name")?.SetValue(create, cell.BaseName);
                create.GetType().GetField("CreatedContainer")?.SetValue(create, created);
                context.InvokeAsync(create).Wait();
                system.ContainsContainers.Remove(cell.DataContainer);
                system.ContainsContainers.Add(created.Get());
                cell.DataContainer = created.Get();
            }
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference System)
        {
            context.InvokeAsync(new RecreateDeletedComponentsCommand { System = System }).Wait();
        }
    }
}
