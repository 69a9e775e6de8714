/*
 * Named kind of entity a selection returns. ToString yields Name, so it prints by name.
 */
using System;

namespace Melmedex.ACT.FieldEngine.Core
{
    [Serializable]
    public class SelectableEntityType
    {
        public string Name;
        public string Description;
        public Type AssociatedType;

        public override string ToString()
        {
            return Name;
        }
    }
}
