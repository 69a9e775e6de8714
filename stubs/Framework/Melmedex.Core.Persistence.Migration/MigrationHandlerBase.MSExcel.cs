// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Persistence.Migration
{
    public partial class MigrationHandlerBase
    {
        /// <summary>The handler's name, which carries its owner ("Owner.Type:Name").</summary>
        public string FullyQualifiedHandlerName { get { return Name; } }
    }
}
