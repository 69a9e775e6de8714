// Missing from the first commit (the EngineeringData command assembly): written from the calls of the chart generators (030, 029, 023).
using System;

namespace Melmedex.EngineeringData.Commands.Attributes
{
    /// <summary>Names the property (type, definition, behavior and qualifiers "Name::Value::Option,,Option$$...") a
    /// graph data class charts; with a chart plug-in type, that plug-in charts it instead.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ImportGraphDataAttribute : Attribute
    {
        public ImportGraphDataAttribute(string typeName) : this(typeName, "", "", "") { }

        public ImportGraphDataAttribute(string typeName, string definitionMethod, string behavior) : this(typeName, definitionMethod, behavior, "") { }

        public ImportGraphDataAttribute(string typeName, string definitionMethod, string behavior, string qualifiers)
        {
            TypeName = typeName;
            DefinitionMethod = definitionMethod ?? "";
            Behavior = behavior ?? "";
            Qualifiers = qualifiers ?? "";
        }

        public ImportGraphDataAttribute(string typeName, string definitionMethod, string behavior, Type chartPlugin)
            : this(typeName, definitionMethod, behavior, "")
        {
            ChartPlugin = chartPlugin;
        }

        public string TypeName { get; private set; }
        public string DefinitionMethod { get; private set; }
        public string Behavior { get; private set; }
        public string Qualifiers { get; private set; }
        public Type ChartPlugin { get; private set; }
    }
}
