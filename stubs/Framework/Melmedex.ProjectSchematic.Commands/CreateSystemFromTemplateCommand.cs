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
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>
    /// Creates a system from a system template (registered by a GUI add-in): one cell a component
    /// template, each container made by the template's creating command.
    /// </summary>
    [Command("CreateSystemFromTemplate", Namespace = "Schematic")]
    public partial class CreateSystemFromTemplateCommand : ICommand
    {
        [Parameter]
        public string Template;

        [Parameter(IsOptional = true)]
        public string Name;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataReference> System;

        public void Execute(IFullContext context)
        {
            SystemTemplateRecord template;
            if (!context.Session.TemplateRepository.SystemTemplates.TryGetValue(Template, out template))
                throw new CommandArgumentException("No system template named '" + Template + "'.");
            DataObjectContainer schematic = Schematic.StaticContainer(context.Project);
            // The system keeps its template's name (005 finds AQWA systems by "AQW"); a given name is the name the schematic shows.
            SystemEntity system = new SystemEntity(template.DefaultSystemName ?? Template, FreeDirectoryName(schematic), schematic);
            if (Name != null) system.DisplayText = Name;
            // A template that names no system type gives its systems its own name as their type.
            system.Properties["SystemType"] = new List<string> { template.SystemType ?? template.Name };
            system.Properties["AnalysisType"] = new List<string>(template.Physics ?? new string[0]);
            system.Properties["SystemTypeAbbreviation"] = new List<string> { template.SystemTypeAbbreviation };
            system.Properties["UniqueSystemDirectoryName"] = new List<string> { system.DirectoryName };
            system.IsParametric = template.IsParametric;
            // The template's attributes (physics, analysis, solver) are the system's attributes and properties.
            foreach (KeyValuePair<string, string> property in template.Properties)
            {
                system.Properties[property.Key] = new List<string> { property.Value };
                system.Attributes[property.Key] = property.Value;
            }
            var made = new List<KeyValuePair<ComponentEntity, ComponentTemplateRecord>>();
            foreach (KeyValuePair<string, string> entry in template.ComponentGroups.SelectMany(g => g.Value.Select((t, i) => new KeyValuePair<string, string>(t, i < g.Key.Length ? g.Key[i] : t))))
            {
                string componentName = entry.Key;
                ComponentTemplateRecord component;
                if (!context.Session.TemplateRepository.ComponentTemplates.TryGetValue(componentName, out component))
                {
                    // A cell whose add-in is not installed keeps its place in the system, shown as not installed.
                    DataContainerReference missing = context.Project.AddContainer(new DataObjectContainer(componentName), componentName, "not installed");
                    system.ContainsContainers.Add(missing);
                    new ComponentEntity(entry.Value, missing, schematic) { System = system.GetDataReference(), State = new ComponentState(State.NotInstalled, ""), DisplayName = entry.Value };
                    continue;
                }
                Output<DataContainerReference> created = new Output<DataContainerReference>();
                ICommandBase create = (ICommandBase)Activator.CreateInstance(component.CreatingCommand);
                // The creating command is handed the cell's text in the system ("Setup", "Response Surface"), as the cell is named.
                SetParameter(create, "Name", entry.Value);
                SetParameter(create, "CreatedContainer", created);
                DataReference componentTemplate = ComponentTemplateEntity.For(schematic, component).GetDataReference();
                if (create.GetType().GetField("FromTemplate") != null) SetParameter(create, "FromTemplate", componentTemplate);
                if (create.GetType().GetField("System") != null) SetParameter(create, "System", system.GetDataReference());
                if (create.GetType().GetField("AllSystemProperties") != null) SetParameter(create, "AllSystemProperties", system.Properties);
                context.InvokeAsync(create).Wait();
                system.ContainsContainers.Add(created.Get());
                ComponentEntity cell = new ComponentEntity(entry.Value, created.Get(), schematic);
                cell.System = system.GetDataReference();
                cell.DisplayName = entry.Value;
                cell.DisplayText = entry.Value;
                cell.Template = componentTemplate;
                // Each input type the cell needs comes from the nearest cell before it that gives that type.
                foreach (RequiredInput input in (component.RequiredInputTypes ?? new RequiredInput[0][]).SelectMany(i => i))
                {
                    KeyValuePair<ComponentEntity, ComponentTemplateRecord> source = made.LastOrDefault(m => m.Value.OutputTypes != null && m.Value.OutputTypes.Contains(input.Type));
                    if (source.Key != null) cell.Sources[input.Type] = new List<DataContainerReference> { source.Key.DataContainer };
                }
                made.Add(new KeyValuePair<ComponentEntity, ComponentTemplateRecord>(cell, component));
            }
            // Where the system's cells feed each other, each cell is told its sources, in the order they were made.
            if (made.Any(m => m.Key.Sources.Count > 0))
                foreach (ComponentEntity cell in made.Select(m => m.Key))
                    Schematic.SignalSourcesChanged(context, cell);
            Output.SetIfNotNull(System, system.GetDataReference());
            Events.SchematicEventSource.GetEventSource().OnSystemFullyCreated(context, system.GetDataReference());
            Melmedex.Addins.Infrastructure.Events.FrameworkEvents.Instance.Raise(context, new Melmedex.Core.Events.SystemFullyCreatedEvent("Project.CreateSystemFromTemplateCommand")
                { Topic = "Project", Name = "SystemFullyCreated" }.SetData("CommandContext", context).SetData("System", system.GetDataReference()));
            View.ProjectSchematicView.Refresh(context);
        }

        public static DataReference InvokeAndWait(IFullContext context, DataReference template, string name)
        {
            CreateSystemFromTemplateCommand command = new CreateSystemFromTemplateCommand { Template = template.BaseName, Name = name, System = new Output<DataReference>() };
            context.InvokeAsync(command).Wait();
            return command.System.Get();
        }

        /// <summary>A directory name no system of the schematic has: "SYS", "SYS-1", ... from the number of systems on.</summary>
        internal static string FreeDirectoryName(DataObjectContainer schematic)
        {
            List<SystemEntity> systems = schematic.GetDataObjectsByType<SystemEntity>().ToList();
            int count = systems.Count;
            while (systems.Any(s => s.DirectoryName == "SYS" + (count == 0 ? "" : "-" + count))) count++;
            return "SYS" + (count == 0 ? "" : "-" + count);
        }

        /// <summary>Sets a creating or duplicating command's argument, a field or a property, where the command declares it.</summary>
        internal static void SetParameter(ICommandBase command, string name, object value)
        {
            var field = command.GetType().GetField(name);
            if (field != null) field.SetValue(command, value);
            else if (command.GetType().GetProperty(name) != null) command.GetType().GetProperty(name).SetValue(command, value, null);
        }
    }
}
