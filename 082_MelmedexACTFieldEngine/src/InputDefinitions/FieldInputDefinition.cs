/*
 * Describes an input slot whose value type is Field. Its defaults are the name "Field", a matching
 * description and no default value, and operators above override the name to fit each slot.
 */
using Melmedex.ACT.Language.Core;
using Melmedex.ACT.Language.InputDefinitions;
using Melmedex.ACT.FieldEngine.Core;

namespace Melmedex.ACT.FieldEngine.InputDefinitions
{
    [System.Serializable]
    public class FieldInputDefinition : InOutDefinition
    {
        public const string DefaultName = "Field";
        public const string DefaultDescription = "Input of type Field.";

        public FieldInputDefinition(string name              = DefaultName,
                                              string description = DefaultDescription,
                                              Field defaultValue = null)
            : base(name, description, typeof (Field), defaultValue)
        {
        }
    }
}
