using System;

namespace Melmedex.ACT.Language.Core
{
    /// <summary>
    /// Marks a method that Helpers.RegisterMethods exposes as an operator.
    /// </summary>
    public class OperatorDefinitionAttribute : Attribute
    {
        public string Name { get; private set; }
        public Type OutputType { get; private set; }
        public string Description { get; set; }

        public OperatorDefinitionAttribute(string name, Type outputType)
        {
            Name = name;
            OutputType = outputType;
        }
    }
}
