// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        /// <summary>Writes several [Spec] members of the data object, by name.</summary>
        public void SetProperties(DataReference reference, Dictionary<string, object> properties)
        {
            SetProperties(reference, (IDictionary<string, object>)properties);
        }
    }
}
