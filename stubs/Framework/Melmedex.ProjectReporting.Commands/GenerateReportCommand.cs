// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Data;
using Melmedex.ReportUtility.Interop;

namespace Melmedex.ProjectReporting.Commands
{
    /// <summary>
    /// The project's report: a report of that file, whose root holds a section of appendices; each cell whose component
    /// template names a report content command (a cell once, where several show one container) has it run with its
    /// container and the report; the report's content is then written to the file (its XML, nothing is rendered).
    /// </summary>
    [Command("GenerateReport", Namespace = "Reporting")]
    public partial class GenerateReportCommand : ICommand
    {
        [Parameter]
        public string FilePath;

        public void Execute(IFullContext context)
        {
            Report report = new Report(FilePath);
            report.GetRootSection().AddChild(new ReportSection("Appendices"));
            foreach (ComponentEntity cell in Schematic.Components(context.Project).GroupBy(c => c.DataContainer).Select(g => g.First()).ToList())
            {
                ComponentTemplateRecord template;
                if (!context.Session.TemplateRepository.ComponentTemplates.TryGetValue(Schematic.TemplateName(cell), out template) || template.ReportContentCreationCommand == null)
                    continue;
                ICommandBase command = (ICommandBase)Activator.CreateInstance(template.ReportContentCreationCommand);
                foreach (MemberInfo member in CommandManager.GetParameters(template.ReportContentCreationCommand))
                {
                    object value = member.Name == "Container" ? (object)cell.DataContainer : member.Name == "ReportObject" ? report : null;
                    if (value == null) continue;
                    if (member is FieldInfo) ((FieldInfo)member).SetValue(command, value);
                    else ((PropertyInfo)member).SetValue(command, value, null);
                }
                context.InvokeAsync(command).Wait();
            }
            string directory = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(directory);
            File.WriteAllText(FilePath, report.GenerateReportXml());
        }
    }
}
