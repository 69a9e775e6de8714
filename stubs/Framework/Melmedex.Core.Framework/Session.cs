// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Persistence.Migration;

namespace Melmedex.Core.Framework
{
    /// <summary>The host's session: one project, the command registry and the repositories the add-ins fill when they load.</summary>
    public partial class Session
    {
        private static Session current;

        public Session()
        {
            Project = new Project { OwningSession = this };
            CommandManager = new CommandManager(this);
            FileTypeRepository = new FileTypeRepository();
            TemplateRepository = new TemplateRepository();
            MigrationManager = new MigrationManager();
            Addins = new List<AddinBase>();
            Journal = new List<string>();
        }

        /// <summary>The session of this process; the first use creates it.</summary>
        public static Session Current
        {
            get { return current ?? (current = new Session()); }
            set { current = value; }
        }

        public Project Project { get; private set; }
        public CommandManager CommandManager { get; private set; }
        public FileTypeRepository FileTypeRepository { get; private set; }
        public TemplateRepository TemplateRepository { get; private set; }
        public MigrationManager MigrationManager { get; private set; }
        public List<AddinBase> Addins { get; private set; }

        /// <summary>The commands recorded as run without being run (PretendToInvoke).</summary>
        public List<string> Journal { get; private set; }
    }
}
