// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.UI
{
    public partial class UIManager
    {
        private readonly Dictionary<string, string[][]> treeModels = new Dictionary<string, string[][]>();

        /// <summary>The registered data reference trees: root entity types, then listed entity types.</summary>
        public Dictionary<string, string[][]> DataReferenceTreeModels { get { return treeModels; } }
    }
}
