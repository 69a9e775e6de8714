// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Framework;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>Creates a cell from a component template for a system: its container, made by the template's
    /// creating command, with the given cells' containers as its sources. AddComponentToSystemCommand places it.</summary>
    public static partial class CreateComponentFromTemplateCommand
    {
        public static void InvokeAndWait(DataReference template, string name, DataReference system, DataReference[] sourceComponents, SystemPropertyDictionary properties, Output<DataReference> component)
        {
            InvokeAndWait(CurrentContext.AsCommandContext, template, name, system, sourceComponents, properties, component);
        }

        public static void InvokeAndWait(IFullContext context, DataReference template, string name, DataReference system, DataReference[] sourceComponents, SystemPropertyDictionary properties, Output<DataReference> component)
        {
            ComponentTemplateRecord record = Session.Current.TemplateRepository.ComponentTemplates[template.BaseName];
            DataObjectContainer schematic = Schematic.StaticContainer(context.Project);
            var created = new Output<DataContainerReference>();
            var create = (ICommandBase)Activator.CreateInstance(record.CreatingCommand);
            CreateSystemFromTemplateCommand.SetParameter(create, "Name", name);
            CreateSystemFromTemplateCommand.SetParameter(create, "CreatedContainer", created);
            CreateSystemFromTemplateCommand.SetParameter(create, "FromTemplate", template);
            CreateSystemFromTemplateCommand.SetParameter(create, "System", system);
            CreateSystemFromTemplateCommand.SetParameter(create, "AllSystemProperties", properties);
            context.InvokeAsync(create).Wait();
            var cell = new ComponentEntity(name, created.Get(), schematic) { System = system, Template = template };
            foreach (DataReference source in sourceComponents ?? new DataReference[0])
            {
                var sourceCell = (ComponentEntity)context.Project.GetDataObject(source);
                string type = context.Project.GetContainerType(sourceCell.DataContainer);
                List<DataContainerReference> list;
                if (!cell.Sources.TryGetValue(type, out list)) cell.Sources[type] = list = new List<DataContainerReference>();
                list.Add(sourceCell.DataContainer);
            }
            Output.SetIfNotNull(component, cell.GetDataReference());
        }
    }

    /// <summary>Puts a cell into a system, right after the given cell (at the end where none is given).</summary>
    public static partial class AddComponentToSystemCommand
    {
        public static void InvokeAndWait(DataReference component, DataReference system, DataReference after)
        {
            InvokeAndWait(CurrentContext.AsCommandContext, component, system, after);
        }

        public static void InvokeAndWait(IFullContext context, DataReference component, DataReference system, DataReference after)
        {
            var cell = (ComponentEntity)context.Project.GetDataObject(component);
            var systemEntity = context.Project.Bind<SystemEntity>(system);
            cell.System = system;
            int index = after == null ? -1 : systemEntity.ContainsContainers.IndexOf(((ComponentEntity)context.Project.GetDataObject(after)).DataContainer);
            systemEntity.ContainsContainers.Insert(index < 0 ? systemEntity.ContainsContainers.Count : index + 1, cell.DataContainer);
            if (cell.Sources.Count > 0) Schematic.SignalSourcesChanged(context, cell);
        }
    }

    /// <summary>Takes the cell and every cell after it out of the system.</summary>
    public static partial class RemoveComponentAndBelowFromSystemCommand
    {
        public static void InvokeAndWait(DataReference component, DataReference system)
        {
            InvokeAndWait(CurrentContext.AsCommandContext, component, system);
        }

        public static void InvokeAndWait(IFullContext context, DataReference component, DataReference system)
        {
            var cell = (ComponentEntity)context.Project.GetDataObject(component);
            var systemEntity = context.Project.Bind<SystemEntity>(system);
            int index = systemEntity.ContainsContainers.IndexOf(cell.DataContainer);
            if (index < 0) return;
            systemEntity.ContainsContainers.RemoveRange(index, systemEntity.ContainsContainers.Count - index);
        }
    }

    /// <summary>Makes a new system from the same system template as the given one, named after it.</summary>
    public static partial class DuplicateSystemCommand
    {
        public static void InvokeAndWait(IFullContext context, DataReference system, string name, Output<DataReference> newSystem)
        {
            var systemEntity = context.Project.Bind<SystemEntity>(system);
            string systemType = systemEntity.Properties["SystemType"][0];
            string abbreviation = systemEntity.Properties["SystemTypeAbbreviation"][0];
            string templateName = Enumerable.First<KeyValuePair<string, SystemTemplateRecord>>(Session.Current.TemplateRepository.SystemTemplates,
                t => (t.Value.SystemType ?? t.Key) == systemType && t.Value.SystemTypeAbbreviation == abbreviation).Key;
            var create = new CreateSystemFromTemplateCommand { Template = templateName, Name = name, System = new Output<DataReference>() };
            context.InvokeAsync(create).Wait();
            Output.SetIfNotNull(newSystem, create.System.Get());
        }
    }
}
