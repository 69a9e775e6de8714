// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.Persistence.Migration
{
    public abstract partial class MigrationHandlerBase
    {
        private readonly List<string> dependsOn = new List<string>();

        /// <summary>The handlers ("Scope:Name") that must run before this one.</summary>
        public IEnumerable<string> DependsOn { get { return dependsOn; } }

        protected void SetDependsOn(IEnumerable<string> handlers)
        {
            dependsOn.AddRange(handlers.Where(h => !dependsOn.Contains(h)));
        }
    }
}
