// Stand-in of the host's legacy project migrator (see README): plain working replacement, written from its callers.
using System.Linq;

namespace Melmedex.WBDBMigrate.DataModel
{
    public partial class WBDB
    {
        public WBProjectItems ProjectItems { get { return Items; } }

        /// <summary>The files of all the project's items.</summary>
        public WBFileList FileList
        {
            get
            {
                WBFileList files = new WBFileList();
                files.AddRange(Items.SelectMany(i => i.Files));
                return files;
            }
        }
    }
}
