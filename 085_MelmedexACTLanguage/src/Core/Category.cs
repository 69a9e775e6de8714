using System;

namespace Melmedex.ACT.Language.Core
{
    /// <summary>
    /// Group of language elements; definitions are keyed in the repository as "Identifier.Name".
    /// </summary>
    [Serializable]
    public class Category
    {
        public string Identifier { get; set; }
        public string Description { get; set; }
    }
}
