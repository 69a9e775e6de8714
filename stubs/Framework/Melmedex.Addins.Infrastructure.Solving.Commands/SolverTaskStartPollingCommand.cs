// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.Solving.Commands
{
    /// <summary>
    /// Starts watching the solver task of a component's container while it runs. The stand-in's
    /// solver tasks are watched by the update that started them, so polling checks that one is there.
    /// </summary>
    public abstract partial class SolverTaskStartPollingCommand : ICommand
    {
        protected abstract ContainerKey ContainerKey { get; }

        protected abstract DataContainerReference DataContainerReference { get; }

        public void Execute(IFullContext context)
        {
            DataObjectContainer container;
            using (context.ContainerReadLock(DataContainerReference))
                container = context.Project.GetContainerObject(DataContainerReference, ContainerKey) as DataObjectContainer;
            if (container == null)
                throw new InvalidOperationException("No data of this component to poll.");
        }
    }
}
