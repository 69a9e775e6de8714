// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Persistence.Migration
{
    /// <summary>Renames a system template's instances when an older project is loaded.</summary>
    public partial class MigrationHandlerForTemplateInstanceChange : MigrationHandler
    {
        public MigrationHandlerForTemplateInstanceChange(string name, string oldTemplateName, string newTemplateName)
            : base(name)
        {
            OldTemplateName = oldTemplateName;
            NewTemplateName = newTemplateName;
        }

        public string OldTemplateName { get; private set; }
        public string NewTemplateName { get; private set; }
    }
}
