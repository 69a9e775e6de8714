// Stand-in of the host framework (see README): written from part 017's calls.
using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        /// <summary>The reference a saved id names; false (and null) where the project holds no such object.</summary>
        public bool TryGetPersistedDataReference(PersistentDataId id, out DataReference reference)
        {
            try
            {
                reference = GetPersistedDataReference(id);
                return true;
            }
            catch (Exception e) when (e is KeyNotFoundException || e is InvalidOperationException || e is IndexOutOfRangeException)
            {
                reference = null;
                return false;
            }
        }
    }
}
