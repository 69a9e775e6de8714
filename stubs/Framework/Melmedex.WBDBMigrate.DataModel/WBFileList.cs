// Stand-in of the host's legacy project migrator (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.WBDBMigrate.DataModel
{
    public partial class WBFileList : List<WBFile>
    {
    }
}
