// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Framework;
using Melmedex.Core.Persistence.Migration;

namespace Melmedex.Core.Addins
{
    /// <summary>What an add-in's Load gets from the session.</summary>
    public partial class AddinLoadContext
    {
        public AddinLoadContext(Session session) { Session = session; }

        public Session Session { get; private set; }
        public CommandManager CommandManager { get { return Session.CommandManager; } }
        public FileTypeRepository FileTypeRepository { get { return Session.FileTypeRepository; } }
        public TemplateRepository TemplateRepository { get { return Session.TemplateRepository; } }
        public MigrationManager MigrationManager { get { return Session.MigrationManager; } }
    }
}
