// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.WBDBMigrate.DataModel
{
    public partial class WBExternalDataSet : List<WBExternalData>
    {
    }
}
