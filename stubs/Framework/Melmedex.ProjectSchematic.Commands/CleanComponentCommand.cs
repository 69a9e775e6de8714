// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Linq;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>Clears the generated data of the cell: runs the clean command of its component template on its container; a cell without one has nothing to do.</summary>
    [Command("CleanComponent", Namespace = "Schematic")]
    public partial class CleanComponentCommand : ICommand
    {
        [Parameter]
        public DataReference Component;

        public void Execute(IFullContext context)
        {
            ComponentEntity cell = context.Project.Bind<ComponentEntity>(Component);
            ComponentTemplateRecord template;
            if (!context.Session.TemplateRepository.ComponentTemplates.TryGetValue(Schematic.TemplateName(cell), out template) || template.CleanCommand == null)
                return;
            ICommandBase command = (ICommandBase)Activator.CreateInstance(template.CleanCommand);
            System.Reflection.MemberInfo container = CommandManager.GetParameters(template.CleanCommand).First(m => m.Name == "Container");
            if (container is System.Reflection.FieldInfo) ((System.Reflection.FieldInfo)container).SetValue(command, cell.DataContainer);
            else ((System.Reflection.PropertyInfo)container).SetValue(command, cell.DataContainer, null);
            context.InvokeAsync(command).Wait();
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference Component)
        {
            context.InvokeAsync(new CleanComponentCommand { Component = Component }).Wait();
        }
    }
}
