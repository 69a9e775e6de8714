// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>
    /// Adds a component made from the component template after a component: in the given system, else in a new
    /// system of its own. Each input type the template takes is taken from the component before it where that
    /// gives the type. Returns the new component's entity.
    /// </summary>
    [Command("InsertComponentAfter", Namespace = "Schematic")]
    public partial class InsertComponentAfterCommand : ICommand
    {
        [Parameter(IsOptional = true)]
        public DataReference System;

        [Parameter]
        public DataReference ComponentTemplate;

        [Parameter(IsOptional = true)]
        public string Name;

        [Parameter]
        public DataReference After;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataReference> Component;

        public void Execute(IFullContext context)
        {
            DataObjectContainer schematic = Schematic.StaticContainer(context.Project);
            ComponentTemplateRecord template = context.Session.TemplateRepository.ComponentTemplates[ComponentTemplate.BaseName];
            ComponentEntity after = context.Project.Bind<ComponentEntity>(After);
            SystemEntity system = System != null ? context.Project.Bind<SystemEntity>(System) : null;
            if (system == null)
                system = new SystemEntity(Name ?? template.Name, CreateSystemFromTemplateCommand.FreeDirectoryName(schematic), schematic);
            Output<DataContainerReference> created = new Output<DataContainerReference>();
            ICommandBase create = (ICommandBase)Activator.CreateInstance(template.CreatingCommand);
            CreateSystemFromTemplateCommand.SetParameter(create, "Name", template.Name);
            CreateSystemFromTemplateCommand.SetParameter(create, "CreatedContainer", created);
            context.InvokeAsync(create).Wait();
            system.ContainsContainers.Add(created.Get());
            ComponentEntity cell = new ComponentEntity(Name ?? template.Name, created.Get(), schematic);
            cell.System = system.GetDataReference();
            cell.Template = ComponentTemplateEntity.For(schematic, template).GetDataReference();
            ComponentTemplateRecord afterTemplate = context.Session.TemplateRepository.ComponentTemplates.Values.FirstOrDefault(t => after.Template != null && t.Name == after.Template.BaseName);
            foreach (RequiredInput input in (template.RequiredInputTypes ?? new RequiredInput[0][]).SelectMany(i => i))
            {
                if (afterTemplate != null && afterTemplate.OutputTypes != null && afterTemplate.OutputTypes.Contains(input.Type))
                    cell.Sources[input.Type] = new List<DataContainerReference> { after.DataContainer };
            }
            Output.SetIfNotNull(Component, cell.GetDataReference());
        }

        public static void InvokeAndWait(IFullContext context, DataReference System, DataReference ComponentTemplate, string Name, DataReference After, Output<DataReference> Component)
        {
            context.InvokeAsync(new InsertComponentAfterCommand { System = System, ComponentTemplate = ComponentTemplate, Name = Name, After = After, Component = Component }).Wait();
        }
    }
}
