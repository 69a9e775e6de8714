// Stand-in of the host's legacy project migrator (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.WBDBMigrate
{
    public partial class MigrationCallbackManager
    {
        /// <summary>Registers a handler given under another delegate type of the same signature.</summary>
        public void RegisterCallback(Delegate callback)
        {
            RegisterCallback((MigrationCallback)Delegate.CreateDelegate(typeof(MigrationCallback), callback.Target, callback.Method));
        }
    }
}
