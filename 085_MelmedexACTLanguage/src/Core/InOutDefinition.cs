using System;

namespace Melmedex.ACT.Language.Core
{
    /// <summary>
    /// Describes one input or output of an action or operator: its name, type and default value.
    /// </summary>
    [Serializable]
    public class InOutDefinition
    {
        public string Name { get; private set; }
        public string Description { get; private set; }
        public Type Type { get; private set; }
        public object DefaultValue { get; private set; }

        public InOutDefinition(string name, string description, Type type, object defaultValue = null)
        {
            Name = name;
            Description = description;
            Type = type;
            DefaultValue = defaultValue;
        }
    }
}
