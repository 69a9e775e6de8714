/*
 * Describes an input slot holding a StorageType. The parameter is nullable so a slot can be
 * declared without a default, while the declared value type stays the plain enum.
 */
using Melmedex.ACT.Language.Core;
using Melmedex.ACT.Language.InputDefinitions;
using Melmedex.ACT.FieldEngine.Core;

namespace Melmedex.ACT.FieldEngine.InputDefinitions
{
    [System.Serializable]
    public class StorageTypeInputDefinition : InOutDefinition
    {
        public const string DefaultName = "StorageType";
        public const string DefaultDescription = "StorageType.";

        public StorageTypeInputDefinition(string name              = DefaultName,
                                              string description = DefaultDescription,
                                              StorageType? defaultValue =null)
            : base(name, description, typeof (StorageType), defaultValue)
        {
        }
    }
}
