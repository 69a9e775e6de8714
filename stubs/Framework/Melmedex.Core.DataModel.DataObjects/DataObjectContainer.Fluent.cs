// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObjectContainer
    {
        /// <summary>The data object of that name (and type, where the pair has one); null when there is none.</summary>
        public DataObject GetDataObject(TypeNamePair pair)
        {
            return GetAllDataObjects().FirstOrDefault(o => o.Name == pair.Name && (pair.Type == null || o.EntityType == pair.Type));
        }
    }
}
