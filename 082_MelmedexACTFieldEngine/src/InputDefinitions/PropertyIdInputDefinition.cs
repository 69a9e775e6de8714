/*
 * Describes an input slot for a property id whose declared value type is ulong. The default is
 * nullable, so a slot can be declared without any default id, and callers may override the name
 * and description.
 */
using Melmedex.ACT.Language.Core;
using Melmedex.ACT.Language.InputDefinitions;
using Melmedex.ACT.FieldEngine.Core;

namespace Melmedex.ACT.FieldEngine.InputDefinitions
{
    [System.Serializable]
    public class PropertyIdInputDefinition : InOutDefinition
    {
        public const string DefaultName = "PropertyId";
        public const string DefaultDescription = "Input of property id.";

        public PropertyIdInputDefinition(string name              = DefaultName,
                                         string description = DefaultDescription,
                                         ulong? defaultValue = null)
            : base(name, description, typeof (ulong), defaultValue)
        {           
        }
    }
}
