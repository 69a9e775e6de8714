/*
 * Describes an input slot whose declared value type is Comparator, with the default name
 * "Comparator" and a matching description. Callers can replace both when declaring a slot.
 */
using Melmedex.ACT.FieldEngine.Core;
using Melmedex.ACT.Language.Core;
using Melmedex.ACT.Language.InputDefinitions;
using System;
using Melmedex.ACT.FieldEngine;

namespace Melmedex.ACT.FieldEngine.SelectionSets
{
    [Serializable]
    public class ComparatorInputDefinition : InOutDefinition
    {
        public const string DefaultName = "Comparator";
        public const string DefaultDescription = "Input of type Comparator.";

        public ComparatorInputDefinition(string name = DefaultName,
                                         string description = DefaultDescription,
                                         SelectionSet defaultValue = null)
            : base(name, description, typeof(Comparator), defaultValue)
        {
        }
    }
}
