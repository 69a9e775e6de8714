// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.Solving.Sec
{
    public abstract partial class StandaloneSecBootstrapper
    {
        /// <summary>The form that gives the add-in's container key itself.</summary>
        protected StandaloneSecBootstrapper(DataContainerReference containerReference, ContainerKey magicKey, string workingDirectory,
            bool writeInput, bool cleanUp)
            : this(containerReference, magicKey.ToString(), workingDirectory, writeInput, cleanUp)
        {
            ContainerKey = magicKey;
        }

        public ContainerKey ContainerKey { get; private set; }
    }
}
