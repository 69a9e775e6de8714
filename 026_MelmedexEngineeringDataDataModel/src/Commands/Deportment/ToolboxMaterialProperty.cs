// Missing from the first commit (the EngineeringData command assembly): written from the calls of the GUI add-in (031).
using System.Collections.Generic;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.Commands.Deportment
{
    /// <summary>A property entry of the Engineering Data toolbox: the property's type name, its definition method and
    /// behavior (with the affixes shown after them), its qualifiers and the solvers it targets.</summary>
    public class ToolboxMaterialProperty
    {
        public ToolboxMaterialProperty(string name, string method, string behavior, string qualifierColl)
        {
            Name = name;
            Method = method;
            Behavior = behavior;
            QualifierColl = qualifierColl;
            Target = new List<string>();
        }

        public ToolboxMaterialProperty(MaterialPropertyKey key)
            : this(key.TypeName, key.DefinitionMethod, key.Behavior, key.QualifierColl)
        {
        }

        public string Name { get; private set; }

        public string Method { get; private set; }

        public string MethodAffix { get; set; }

        public string Behavior { get; private set; }

        public string BehaviorAffix { get; set; }

        public string QualifierColl { get; private set; }

        /// <summary>The solvers the entry is meant for (the "source" qualifier of the data it creates).</summary>
        public List<string> Target { get; private set; }
    }
}
