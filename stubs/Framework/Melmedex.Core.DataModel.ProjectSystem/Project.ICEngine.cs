// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project : IDataModel
    {
    }
}
