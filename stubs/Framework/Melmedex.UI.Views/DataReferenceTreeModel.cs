// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.UI.Views
{
    /// <summary>The entity types a table lists, and those whose changes it publishes.</summary>
    public partial class DataReferenceTreeModel
    {
        public DataReferenceTreeModel(List<string> typesToDisplay, List<string> typesToPublish)
        {
            TypesToDisplay = typesToDisplay;
            TypesToPublish = typesToPublish;
        }

        public List<string> TypesToDisplay { get; private set; }
        public List<string> TypesToPublish { get; private set; }
    }
}
