// Missing from the first commit (the EngineeringData command assembly): written from the calls of the chart generators (030, 029, 023).
using System;

namespace Melmedex.EngineeringData.Commands.Attributes
{
    /// <summary>Another property of the material the chart is computed from: its charts are redone when that one changes.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class DependsOnPropertyAttribute : Attribute
    {
        public DependsOnPropertyAttribute(string typeName) : this(typeName, "", "", "") { }

        public DependsOnPropertyAttribute(string typeName, string definitionMethod, string behavior, string qualifiers)
        {
            TypeName = typeName;
            DefinitionMethod = definitionMethod ?? "";
            Behavior = behavior ?? "";
            Qualifiers = qualifiers ?? "";
        }

        public string TypeName { get; private set; }
        public string DefinitionMethod { get; private set; }
        public string Behavior { get; private set; }
        public string Qualifiers { get; private set; }
    }
}
