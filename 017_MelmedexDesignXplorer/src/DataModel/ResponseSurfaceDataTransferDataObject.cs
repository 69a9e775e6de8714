/*
 * A data entity that carries two references, a response surface and a parametric context, both
 * starting as null; it is created under a name inside a container.
 */
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.DesignXplorer.DataModel
{
    [DataEntity("ResponseSurfaceDataTransfer", Exposure = ExposureLevel.ClientCollection, Usage = SpecUsage.Public)]
    public class ResponseSurfaceDataTransferDataObject : global::Melmedex.Core.DataModel.DataObjects.DataObject
    {
        /// <summary>
        /// Same string as the DataEntity attribute's name, so keep the two equal.
        /// </summary>
        public const string EntityType = "ResponseSurfaceDataTransfer";
        /// <summary>The name of its data in the cells' transfers and repository categories (its entity type).</summary>
        public const string DataType = EntityType;

        /// <summary>
        /// Null until assigned.
        /// </summary>
        [Spec(Default = null, Exposure = ExposureLevel.Actionable)]
        public DataReference ResponseSurface;

        [Spec(Default = null, Exposure = ExposureLevel.Actionable)]
        public DataReference ParametricContext;

        /// <summary>
        /// Only forwards the name and container to the base DataObject.
        /// </summary>
        public ResponseSurfaceDataTransferDataObject(string name, DataObjectContainer cont) 
            : base(name, cont)
        {
        }
    }
}
