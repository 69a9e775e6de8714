// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Melmedex.Core.Addins;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader
{
    /// <summary>
    /// Reads an add-in's templates file and registers its component and system templates with the session.
    /// &lt;Templates&gt;
    ///   &lt;ComponentTemplate Name=".." CreatingCommand="type" UpdateCommand="type" ... OutputTypes="a b"&gt;
    ///     &lt;Input Type=".." Count="1"/&gt; &lt;QuickHelp State=".." Id=".."/&gt;
    ///   &lt;/ComponentTemplate&gt;
    ///   &lt;SystemTemplate Name=".." Abbreviation=".." DefaultSystemName=".." [Physics Solver PhysicsType AnalysisType]=".."&gt;
    ///     &lt;Component Name="shown name" Template="component template name"/&gt; ...
    ///   &lt;/SystemTemplate&gt;
    /// &lt;/Templates&gt;
    /// Command attributes name a command class by its full type name.
    /// </summary>
    public static partial class TemplatesProcessor
    {
        public static TemplatesData LoadAndRegisterTemplatesFromFileWithoutSchemaValidation(AddinLoadContext context, string path, Func<SystemClass, bool> shouldSystemTemplateBeRegistered = null)
        {
            var data = new TemplatesData();
            XElement root = XDocument.Load(path).Root;
            foreach (XElement c in root.Elements("ComponentTemplate"))
            {
                ComponentTemplateRecord record = context.TemplateRepository.AddComponentTemplate((string)c.Attribute("Name"))
                    .SetCreatingCommand(CommandType(c, "CreatingCommand"))
                    .SetUpdateCommand(CommandType(c, "UpdateCommand"))
                    .SetRefreshCommand(CommandType(c, "RefreshCommand"))
                    .SetComponentStatusQuery(CommandType(c, "ComponentStatusQuery"))
                    .SetDuplicateContainerCommand(CommandType(c, "DuplicateContainerCommand"))
                    .SetDataSourceListChangedCommand(CommandType(c, "DataSourceListChangedCommand"))
                    .SetComponentPropertyDataQuery(CommandType(c, "ComponentPropertyDataQuery"))
                    .SetDeletingCommand(CommandType(c, "DeletingCommand"))
                    .SetCanUseTransferDataQuery(CommandType(c, "CanUseTransferDataQuery"))
                    .SetCleanCommand(CommandType(c, "CleanCommand"))
                    .SetComponentTypeAbbreviation((string)c.Attribute("Abbreviation"))
                    .SetRequiredInputTypes(new[] { c.Elements("Input").Select(i => new RequiredInput((string)i.Attribute("Type"), (int?)i.Attribute("Count") ?? 1)).ToArray() })
                    .SetOutputTypes(((string)c.Attribute("OutputTypes") ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                foreach (XElement help in c.Elements("QuickHelp"))
                    data.QuickHelpIds[record.Name + "|" + (string)help.Attribute("State")] = (string)help.Attribute("Id");
            }
            foreach (XElement s in root.Elements("SystemTemplate"))
            {
                // The add-in may leave out system templates whose optional tools are not installed.
                if (shouldSystemTemplateBeRegistered != null && !shouldSystemTemplateBeRegistered(new SystemClass((string)s.Attribute("Name"))))
                    continue;
                SystemTemplateRecord record = context.TemplateRepository.AddSystemTemplate((string)s.Attribute("Name"))
                    .SetSystemTypeAbbreviation((string)s.Attribute("Abbreviation"))
                    .SetDefaultSystemName((string)s.Attribute("DefaultSystemName"));
                if (s.Attribute("Physics") != null)
                    record.SetPhysics(((string)s.Attribute("Physics")).Split(','));
                foreach (string property in new[] { "Solver", "SolverType", "PhysicsType", "AnalysisType", "SystemName" })
                    if (s.Attribute(property) != null) record.Properties[property] = (string)s.Attribute(property);
                // A template that names its system type (SystemName) registers it with its analysis, physics and solver.
                if (s.Attribute("SystemName") != null)
                    data.SystemClasses.Add(new SystemClass((string)s.Attribute("SystemName"), null, null, null, null, record.Name, null, false, null,
                        new Dictionary<string, string> { { "AnalysisType", (string)s.Attribute("AnalysisType") }, { "PhysicsType", (string)s.Attribute("PhysicsType") }, { "SolverType", (string)s.Attribute("SolverType") ?? (string)s.Attribute("Solver") } }));
                XElement[] components = s.Elements("Component").ToArray();
                record.AddComponentGroup(components.Select(x => (string)x.Attribute("Name")).ToArray(), components.Select(x => (string)x.Attribute("Template")).ToArray());
                data.Systems.Add(record);
            }
            return data;
        }

        private static Type CommandType(XElement element, string attribute)
        {
            string name = (string)element.Attribute(attribute);
            if (name == null)
                return null;
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
            if (type == null)
                throw new TypeLoadException("The command class " + name + " named in the templates is not loaded.");
            return type;
        }
    }
}
