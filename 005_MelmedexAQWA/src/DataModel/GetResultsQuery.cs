/*
 * Returns a reference to the results data object held in the given container as the query's return
 * value. The container is fetched under a read lock with a key constant, and if nothing usable
 * comes back the output is left unset.
 */
namespace Melmedex.AQWA.DataModel
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Utilities;
    using Melmedex.AQWA.Commands;
    using Melmedex.Core.DataModel.DataObjects;

    /// <summary>
    ///  Get the DataReference for the Results data entity.
    ///  </summary>
    [Query("GetResultsQuery", Namespace = "AQWA", Exposure = ExposureLevel.Public)]
    [DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaResults", "GetResults")]
    public class GetResultsQuery : IQuery
    {
        /// <summary>
        /// Results Container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// DataReference for the Results data entity.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> ScriptEntity;

        public void Execute(IQueryContext context)
        {
            DataObjectContainer srcCont = null;
            // Only the container lookup runs under the read lock; the object search below runs
            // after it is released.
            using (context.ContainerReadLock(Container))
                srcCont = context.Project.GetContainerObject(Container, AQWACommandsStringConstants.MagicKey) as DataObjectContainer;
            // A null here covers both a missing container and one of another type, since the cast
            // uses "as".
            if (srcCont != null)
            {
                ResultsDataObject res = ListOperations.GetSingleItem(srcCont.GetDataObjectsByType<ResultsDataObject>());
                DataReference resDataRef = res.GetDataReference();
                ScriptEntity.SetIfNotNull(resDataRef);
            }
        }
    }
}
