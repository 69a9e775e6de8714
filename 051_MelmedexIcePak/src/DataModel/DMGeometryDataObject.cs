using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;

namespace Melmedex.IcePak.DataModel
{
    /// <summary>
    /// The attribute carries the entity name "DMGeometry" with private exposure; that name is
    /// independent of the class name.
    /// </summary>
    [DataEntity("DMGeometry", Exposure = ExposureLevel.Private)]
    class DMGeometryDataObject : DataObject
    {
        #region Data spec
        /// <summary>
        /// Contains the geometry container data point
        /// </summary>
        [Spec(Label = "GeometryContainer", Usage = SpecUsage.Specification)]
        public DataContainerReference GeometryContainer;
        /// <summary>
        /// The Key of the geometry data point
        /// </summary>
        [Spec(Label = "Key", Usage = SpecUsage.Specification)]
        public Guid Key;
        /// <summary>
        /// The geometry data itself
        /// </summary>
        [Spec(Label = "Data", Usage = SpecUsage.Specification)]
        public DataReference Data;
        #endregion

        #region Constructor
        /// <summary>
        /// Only passes the name and owning container to the base; Key stays Guid.Empty until it is
        /// assigned after construction.
        /// </summary>
        public DMGeometryDataObject(string name, DataObjectContainer container)
            : base(name, container)
        {
        }
        #endregion
    }

    /// <summary>
    /// The entity name "PrirezaLoad" and the container label "PrirezaHeatLossContainer" both
    /// differ from the C# names, so the attribute strings do not follow renames.
    /// </summary>
    [DataEntity("PrirezaLoad", Exposure = ExposureLevel.Private)]
    class PrirezaHeatLossDataObject : DataObject
    {
        #region Data spec
        /// <summary>
        /// Contains the Prireza HeatLoss definition data point
        /// </summary>
        [Spec(Label = "PrirezaHeatLossContainer", Usage = SpecUsage.Specification)]
        public DataContainerReference HeatLossContainer;
        /// <summary>
        /// The Key of the Prireza HeatLoss definition data point
        /// </summary>
        [Spec(Label = "Key", Usage = SpecUsage.Specification)]
        public Guid Key;
        /// <summary>
        /// The Prireza HeatLoss definition data itself
        /// </summary>
        [Spec(Label = "Data", Usage = SpecUsage.Specification)]
        public DataReference Data;
        #endregion

        #region Constructor
        /// <summary>
        /// Same as the geometry record: Key is Guid.Empty until assigned.
        /// </summary>
        public PrirezaHeatLossDataObject(string name, DataObjectContainer container)
            : base(name, container)
        {
        }
        #endregion
    }
}
