// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Persistence.Migration
{
    public abstract partial class MigrationHandlerBase
    {
        /// <summary>The manager the handler reports renamed properties to.</summary>
        public MigrationManager MigrationManager { get; set; }
    }
}
