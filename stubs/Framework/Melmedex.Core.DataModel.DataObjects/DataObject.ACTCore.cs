// Stand-in of the host framework (see README): the identifier of a data object's data.
using Melmedex.Core.DataModel;

namespace Melmedex.Core.DataModel.DataObjects
{
    public abstract partial class DataObject
    {
        public DataIdentifier GetDataIdentifier()
        {
            return GetDataReference().DataIdentifier;
        }
    }
}
