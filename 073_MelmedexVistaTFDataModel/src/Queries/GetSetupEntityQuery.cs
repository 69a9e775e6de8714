using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;

namespace Melmedex.VistaTF.DataModel.Queries
{
    /// <summary>
    /// This query is used to retrieve the Vista TF Setup data entity
    /// for the specified container.
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Setup", "GetSetupEntity")]
    [Query("GetSetupEntity", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public, Namespace = "Turbo")]
    public class GetSetupEntityQuery : IQuery
    {
        /// <summary>
        /// Reference to a Vista TF container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// A reference to the requested data entity.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> DataEntity;

        // Executes the query
        public void Execute(IQueryContext context)
        {
            // The read lock is held only while the entities are enumerated. Returning inside the
            // loop still releases it.
            using (context.ContainerReadLock(Container))
            {
                // Only the first VistaTFSetup entity is returned, and any further ones are
                // ignored.
                foreach (DataReference entity in context.Project.GetDataReferencesByType(Container, "VistaTFSetup"))
                {
                    DataEntity.Set(entity);
                    return;
                }
            }

            // This is reached only when the container has no VistaTFSetup entity, so callers get a
            // message that names the container.
            throw new System.ArgumentException(Melmedex.Core.Locale.Message.Format("{0} does does not contain the required entity type.", Container.Name));
        }
    }
}
