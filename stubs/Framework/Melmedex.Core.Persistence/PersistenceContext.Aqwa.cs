// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Framework;

namespace Melmedex.Core.Persistence
{
    public partial class PersistenceContext
    {
        private IFullContext commandContext;

        public DataContainerReference ReKeyContainer(DataContainerReference reference, ContainerKey key)
        {
            return ReKeyContainer(reference, key.ToString());
        }

        /// <summary>The context commands run in while the project loads or saves; the session's by default.</summary>
        public IFullContext CommandContext
        {
            get { return commandContext ?? Session.Current.CommandManager.RootContext; }
            set { commandContext = value; }
        }
    }
}
