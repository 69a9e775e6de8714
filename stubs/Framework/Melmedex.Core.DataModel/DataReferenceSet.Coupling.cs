// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel
{
    public partial class DataReferenceSet : IDataReferenceSet
    {
    }
}
