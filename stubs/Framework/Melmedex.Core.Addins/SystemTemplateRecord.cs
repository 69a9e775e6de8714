// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.Addins
{
    /// <summary>A system template: a named group of component templates shown in the toolbox.</summary>
    public partial class SystemTemplateRecord
    {
        public SystemTemplateRecord(string name)
        {
            Name = name;
            ComponentGroups = new List<KeyValuePair<string[], string[]>>();
        }

        public string Name { get; private set; }
        public List<KeyValuePair<string[], string[]>> ComponentGroups { get; private set; }
        public string Category { get; private set; }
        public string[] Physics { get; private set; }
        public string ToolboxGroup { get; private set; }
        public string SystemType { get; private set; }
        public string Image { get; private set; }
        public string SystemTypeAbbreviation { get; private set; }
        public string DefaultSystemName { get; private set; }
        public bool IsParametric { get; private set; }
        public string SystemHelpId { get; private set; }
        public string ToolboxDisplayText { get; private set; }

        public SystemTemplateRecord SetCategory(string value) { Category = value; return this; }
        public SystemTemplateRecord SetPhysics(string[] value) { Physics = value; return this; }
        public SystemTemplateRecord SetToolboxGroup(string value) { ToolboxGroup = value; return this; }
        public SystemTemplateRecord SetSystemType(string value) { SystemType = value; return this; }
        public SystemTemplateRecord SetImage(string value) { Image = value; return this; }
        public SystemTemplateRecord SetSystemTypeAbbreviation(string value) { SystemTypeAbbreviation = value; return this; }
        public SystemTemplateRecord SetDefaultSystemName(string value) { DefaultSystemName = value; return this; }
        public SystemTemplateRecord SetIsParametric(bool value) { IsParametric = value; return this; }
        public SystemTemplateRecord SetSystemHelpId(string value) { SystemHelpId = value; return this; }
        public SystemTemplateRecord SetToolboxDisplayText(string value) { ToolboxDisplayText = value; return this; }

        public SystemTemplateRecord AddComponentGroup(string[] displayNames, string[] componentTemplates)
        {
            ComponentGroups.Add(new KeyValuePair<string[], string[]>(displayNames, componentTemplates));
            return this;
        }
    }
}
