/*
 * Describes an input slot that takes a SelectionSet. It defaults to the name "SelectionSet", a
 * matching description and no default value, and the caller may override each of these when
 * declaring a slot.
 */
using Melmedex.ACT.Language.Core;
using Melmedex.ACT.Language.InputDefinitions;
using Melmedex.ACT.FieldEngine.Core;

namespace Melmedex.ACT.FieldEngine.InputDefinitions
{
    [System.Serializable]
    public class SelectionSetInputDefinition : InOutDefinition
    {
        public const string DefaultName = "SelectionSet";
        public const string DefaultDescription = "Input of type SelectionSet.";

        public SelectionSetInputDefinition(string name              = DefaultName,
                                              string description = DefaultDescription,
                                              SelectionSet defaultValue = null)
            : base(name, description, typeof (SelectionSet), defaultValue)
        {
        }
    }
}
