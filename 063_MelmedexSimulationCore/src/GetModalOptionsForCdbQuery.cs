using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Math;
using Melmedex.WBDBMigrate;

namespace Melmedex.Simulation.Core
{
    #region Queries
    /// <summary>
    /// Query to return the component reference for a given container and
    /// component base name.
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationResults", "GetModalOptionsForCdb")]
    [Query("GetModalOptionsForCdb", Namespace = "Mechanical")]
    public class GetModalOptionsForCdbQuery : IQuery
    {
        /// <summary>
        /// Reference to the owning container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// A reference to the requested data entity.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> DataEntity;

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context"></param>
        public void Execute(IQueryContext context)
        {
            Project project = context.Project;

            // The lookup runs under the container's read lock; the return inside the loop leaves
            // the using block, so the lock is released before the caller sees the result.
            using (context.ContainerReadLock(Container))
            {
                // The loop exits on its first item, so when several ModalOptionsForCdb records
                // exist only the first one the project returns is used; the rest are ignored.
                foreach (DataReference onode in project.GetDataReferencesByType(Container, "ModalOptionsForCdb"))
                {
                    DataEntity.Set(onode);
                    return;
                }
            }

            // Reached only when the container holds no ModalOptionsForCdb record; DataEntity is
            // then left unset.
            throw new System.ArgumentException(Message.Format("{0} does not contain the required entity type {1}.", Container.Name, "ModalOptionsForCdb"));
        }
    }
    #endregion
}
