// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel;

namespace Melmedex.Addins.Infrastructure.Interfaces
{
    public interface IDataModelObject
    {
        DataReference GetDataReference();
    }
}
