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
    /// <summary>Duplicates a system as a new one whose cells are the listed cells of the original, shared, and
    /// duplicates of the others.</summary>
    [Command("CopySystem", Namespace = "Schematic")]
    public partial class CopySystemCommand : ICommand
    {
        [Parameter] public DataReference System;
        [Parameter(IsOptional = true)] public List<DataReference> ComponentsToShare;
        [Parameter(IsOptional = true)] public PositionType Position;
        [Parameter(IsOptional = true)] public DataReference PositionTarget;
        [Parameter(IsOptional = true, IsReturnValue = true)] public Output<DataReference> NewSystem;

        public void Execute(IFullContext context)
        {
            SystemEntity source = context.Project.Bind<SystemEntity>(System);
            DataObjectContainer schematic = Schematic.StaticContainer(context.Project);
            // The copy keeps the base name its template gave the original (005 finds AQWA systems by "AQW"); the schematic
            // shows it as the given name, else as "Copy of ..." (its display text).
            var copy = new SystemEntity(source.BaseName, CreateSystemFromTemplateCommand.FreeDirectoryName(schematic), schematic);
            copy.DisplayText = string.IsNullOrEmpty(Name) ? "Copy of " + source.DisplayText : Name;
            var copied = new Dictionary<DataContainerReference, DataContainerReference>();
            foreach (DataReference shared in ComponentsToShare ?? new List<DataReference>())
            {
                ComponentEntity cell = context.Project.Bind<ComponentEntity>(shared);
                copy.ContainsContainers.Add(cell.DataContainer);
                new ComponentEntity(cell.BaseName, cell.DataContainer, schematic) { System = copy.GetDataReference(), Template = cell.Template };
                copied[cell.DataContainer] = cell.DataContainer;
            }
            // The other cells are duplicated in their order by their templates' duplicate commands, each given the
            // cells copied before it (its sources among them are the copies) and the new system's properties.
            foreach (KeyValuePair<string, List<string>> property in source.Properties)
                copy.Properties[property.Key] = new List<string>(property.Value);
            copy.Properties["UniqueSystemDirectoryName"] = new List<string> { copy.DirectoryName };
            var duplicates = new List<ComponentEntity>();
            foreach (DataContainerReference container in source.ContainsContainers.Where(c => !copied.ContainsKey(c)).ToList())
            {
                ComponentEntity cell = schematic.GetDataObjectsByType<ComponentEntity>().FirstOrDefault(c => c.DataContainer.Equals(container) && System.Equals(c.System));
                ComponentTemplateRecord template;
                if (cell == null || !context.Session.TemplateRepository.ComponentTemplates.TryGetValue(Schematic.TemplateName(cell), out template) || template.DuplicateContainerCommand == null) continue;
                var created = new Output<DataContainerReference>();
                ICommandBase duplicate = (ICommandBase)Activator.CreateInstance(template.DuplicateContainerCommand);
                CreateSystemFromTemplateCommand.SetParameter(duplicate, "Name", cell.BaseName);
                CreateSystemFromTemplateCommand.SetParameter(duplicate, "Container", container);
                CreateSystemFromTemplateCommand.SetParameter(duplicate, "UpstreamContainerMap", new Dictionary<DataContainerReference, DataContainerReference>(copied));
                CreateSystemFromTemplateCommand.SetParameter(duplicate, "AllSystemProperties", copy.Properties);
                CreateSystemFromTemplateCommand.SetParameter(duplicate, "CreatedContainer", created);
                context.InvokeAsync(duplicate).Wait();
                copied[container] = created.Get();
                copy.ContainsContainers.Add(created.Get());
                var duplicated = new ComponentEntity(cell.BaseName, created.Get(), schematic) { System = copy.GetDataReference(), DisplayName = cell.DisplayName, Template = cell.Template };
                foreach (KeyValuePair<string, List<DataContainerReference>> sources in cell.Sources)
                    duplicated.Sources[sources.Key] = sources.Value.Select(c => copied.ContainsKey(c) ? copied[c] : c).ToList();
                duplicates.Add(duplicated);
            }
            // Each copied cell is told its sources (none too), in order, once the system's cells are all made, as a new
            // system's cells are (059's setup makes its connections then, and finds its solution).
            foreach (ComponentEntity duplicated in duplicates)
                Schematic.SignalSourcesChanged(context, duplicated);
            Output.SetIfNotNull(NewSystem, copy.GetDataReference());
            // The add-ins hear of the copy as of a new system (their copy's files are theirs to make).
            Melmedex.Addins.Infrastructure.Events.FrameworkEvents.Instance.Raise(context, new Melmedex.Core.Events.SystemFullyCreatedEvent("Project.CopySystemCommand")
                { Topic = "Project", Name = "SystemFullyCreated" }.SetData("CommandContext", context).SetData("System", copy.GetDataReference()));
            View.ProjectSchematicView.Refresh(context);
        }

        /// <summary>Sets a parameter where the command declares it (the duplicate commands declare what they take).</summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference System, List<DataReference> ComponentsToShare, PositionType Position, DataReference PositionTarget)
        {
            return context.InvokeAsync(new CopySystemCommand { System = System, ComponentsToShare = ComponentsToShare, Position = Position, PositionTarget = PositionTarget });
        }
    }
}
