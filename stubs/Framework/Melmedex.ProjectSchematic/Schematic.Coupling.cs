// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Framework;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic
{
    public static partial class Schematic
    {
        /// <summary>True when the cell is named so in its system: by its own name (its text in the system), its template's
        /// abbreviation ("Setup", "Solution") or, in the stand-in's journals, its template's name.</summary>
        public static bool IsNamed(Project project, ComponentEntity cell, string name)
        {
            if (cell.BaseName == name || (cell.DisplayName != null && cell.DisplayName == name)) return true;
            if (cell.Template == null) return false;
            if (cell.Template.BaseName == name) return true;
            ComponentTemplateRecord record;
            return Session.Current.TemplateRepository.ComponentTemplates.TryGetValue(cell.Template.BaseName, out record)
                && record.ComponentTypeAbbreviation == name;
        }

        /// <summary>The name of the cell's component template (a cell is named by its text in the system); a cell without one keeps its own name.</summary>
        internal static string TemplateName(ComponentEntity cell)
        {
            return cell.Template != null ? cell.Template.BaseName : cell.BaseName;
        }

        /// <summary>Tells the cell's add-in that the cell's sources changed: its template's DataSourceListChangedCommand, where it takes the Container and SourceContainers.</summary>
        public static void SignalSourcesChanged(IProtectedContext context, ComponentEntity cell)
        {
            ComponentTemplateRecord record;
            if (cell.Template == null || !Session.Current.TemplateRepository.ComponentTemplates.TryGetValue(cell.Template.BaseName, out record)
                || record.DataSourceListChangedCommand == null)
                return;
            var container = record.DataSourceListChangedCommand.GetField("Container");
            var sources = record.DataSourceListChangedCommand.GetField("SourceContainers");
            if (container == null || sources == null)
                return;
            ICommandBase command = (ICommandBase)Activator.CreateInstance(record.DataSourceListChangedCommand);
            container.SetValue(command, cell.DataContainer);
            sources.SetValue(command, cell.Sources);
            context.InvokeAsync(command).Wait();
        }
    }
}
