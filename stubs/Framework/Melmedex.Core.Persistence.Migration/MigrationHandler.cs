// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Persistence.Migration
{
    /// <summary>A rule that rewrites an older project's data when it is loaded.</summary>
    public abstract partial class MigrationHandler
    {
        protected MigrationHandler(string name) { Name = name; }

        public string Name { get; private set; }
        public Version TargetPersistableModelVersion { get; set; }
        public Version TargetFrameworkVersion { get; set; }
    }
}
