using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using System;

namespace Melmedex.MELMEDEX.Core.DataTransfer
{
    #region GenGeomTransferHandler

    /// <summary>
    /// The entity name matches the Type constant below; change the two together.
    /// </summary>
    [DataEntity("GeometryTransferData", Exposure = ExposureLevel.Compatibility)]
    class GeometryDataTransferHandler : InputDataTransferDataObject
    {
        /// <summary>
        /// A Generic Geometry Transfer Data Object Type. Every handler must provide the type.
        /// </summary>
        public const string Type = "GeometryTransferData";

        /// <summary>
        /// Initializes a new instance of the GeometryDataTransferHandler class.
        /// </summary>
        /// <param name="name">The name of the input geometry data.</param>
        /// <param name="cont">The DataObjectContainer instance behind the QueryableDataObject instance.</param>
        public GeometryDataTransferHandler(string name, DataObjectContainer cont)
            : base(name, cont) { }


        //  Transfer type
        public override string TransferType
        {
            get
            {
                return "Geometry";
            }
        }

        //  Data type
        public override string DataType
        {
            get
            {
                // Names the data format, which is separate from TransferType, the kind of
                // transfer.
                return "ANFGeometry";
            }
        }

        /// <summary>
        /// Names the property that holds the transferred file; the mesh handler uses the same
        /// property name.
        /// </summary>
        public override string FileRefProperty
        {
            get
            {
                return "TransferFile";
            }
        }
    }

    #endregion GenGeomTransferHandler

    #region GenMeshTransferHandler

    /// <summary>
    /// The entity name matches the Type constant below; change the two together.
    /// </summary>
    [DataEntity("SimulationGeneratedMeshTransferData", Exposure = ExposureLevel.Compatibility)]
    class SimulationGeneratedMeshTransferHandler : InputDataTransferDataObject
    {
        /// <summary>
        /// A Simulation Generated Mesh Transfer Data Object Type. Every handler must provide the type.
        /// </summary>
        public const string Type = "SimulationGeneratedMeshTransferData";

        /// <summary>
        /// Initializes a new instance of the SimulationGeneratedMeshTransferHandler class.
        /// </summary>
        /// <param name="name">The name of the input mesh data.</param>
        /// <param name="cont">The DataObjectContainer instance behind the QueryableDataObject instance.</param>
        public SimulationGeneratedMeshTransferHandler(string name, DataObjectContainer cont)
            : base(name, cont) { }


        //  Transfer type
        public override string TransferType
        {
            get
            {
                return "SimulationGeneratedMesh";
            }
        }

        //  Data type
        public override string DataType
        {
            get
            {
                return "MelmedexMesh";
            }
        }

        public override string FileRefProperty
        {
            get
            {
                return "TransferFile";
            }
        }
    }

    #endregion GenMeshTransferHandler

    #region SolidSectionTransferHandler

    /// <summary>
    /// Derives from FESetupDataTransferHandler, not InputDataTransferDataObject. Its Type constant
    /// is declared with new and hides the inherited one, so code that reads Type through the base
    /// class name gets the base value. DataType and FileRefProperty are not overridden here and
    /// come from the base class.
    /// </summary>
    [DataEntity("SolidSectionTransferData", Exposure = ExposureLevel.Compatibility)]
    class SolidSectionDataTransferHandler : FESetupDataTransferHandler
    {
        /// <summary>
        /// A Solid Section Transfer Data Object Type. Every handler must provide the type.
        /// </summary>
        new public const string Type = "SolidSectionTransferData";

        /// <summary>
        /// Initializes a new instance of the SolidSectionDataTransferHandler class.
        /// </summary>
        /// <param name="name">The name of the input solid section data.</param>
        /// <param name="cont">The DataObjectContainer instance behind the QueryableDataObject instance.</param>
        public SolidSectionDataTransferHandler(string name, DataObjectContainer cont)
            : base(name, cont) { }


        //  Transfer type
        public override string TransferType
        {
            get
            {
                // Only the transfer kind differs from the base handler.
                return "SolidSectionData";
            }
        }
    }

    #endregion SolidSectionTransferHandler
}
