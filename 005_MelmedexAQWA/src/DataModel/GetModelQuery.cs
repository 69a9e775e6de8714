using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Utilities;
using Melmedex.AQWA.Commands;

namespace Melmedex.AQWA.DataModel
{
    /// <summary>
    /// This is the GetModelQuery class definition.
    /// Accesses the model.
    /// </summary>
    [Query("GetModelQuery", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Object, Namespace = "AQWA")]
    [DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaModel", "GetModel")]
    public partial class GetModelQuery : IQuery
    {
        /// <summary>
        /// Model Container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// DataReference for the Model data entity.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> ScriptEntity;

        /// <summary>
        /// Get the DataReference for the Model data entity.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            // Stays null when the lookup fails or the container object is not a
            // DataObjectContainer, and then nothing is returned.
            DataObjectContainer container = null;
            // The container object is fetched under a read lock on Container, and the lock is
            // released before the model is read.
            using (context.ContainerReadLock(Container))
            {
                container = context.Project.GetContainerObject(Container,AQWACommandsStringConstants.MagicKey) as DataObjectContainer;
            }

            if (container != null)
            {
                // GetSingleItem expects exactly one ModelDataObject in the container.
                var model = container.GetDataObjectsByType<ModelDataObject>().GetSingleItem();
                DataReference result = model.GetDataReference();

                // ScriptEntity is set only when a reference was obtained, so callers must allow
                // for an unset return value.
                ScriptEntity.SetIfNotNull(result);
            }
        }
    }
}
