// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Linq;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>Runs the refresh command of the cell's component template on the cell's container; a cell without one has nothing to refresh.</summary>
    [Command("RefreshComponent", Namespace = "Schematic")]
    public partial class RefreshComponentCommand : ICommand
    {
        [Parameter]
        public DataReference Component;

        public void Execute(IFullContext context)
        {
            ComponentEntity cell = context.Project.Bind<ComponentEntity>(Component);
            ComponentTemplateRecord template;
            if (!context.Session.TemplateRepository.ComponentTemplates.TryGetValue(Schematic.TemplateName(cell), out template) || template.RefreshCommand == null)
                return;
            ICommandBase refresh = (ICommandBase)Activator.CreateInstance(template.RefreshCommand);
            System.Reflection.MemberInfo container = CommandManager.GetParameters(template.RefreshCommand).First(m => m.Name == "Container");
            if (container is System.Reflection.FieldInfo) ((System.Reflection.FieldInfo)container).SetValue(refresh, cell.DataContainer);
            else ((System.Reflection.PropertyInfo)container).SetValue(refresh, cell.DataContainer, null);
            context.InvokeAsync(refresh).Wait();
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference Component)
        {
            context.InvokeAsync(new RefreshComponentCommand { Component = Component }).Wait();
        }
    }
}
