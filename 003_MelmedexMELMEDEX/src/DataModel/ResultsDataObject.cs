/*
 * Declares two data entities, registered as MAPDLSolution and MAPDLResults, that expose the same
 * acquire, retrieve and release transfer operations. Each operation passes the object's own data
 * reference to the matching MELMEDEXDataTransferHelper method. AcquireDataConnection returns a
 * Guid key, and RetrieveData and ReleaseDataConnection take a key as their argument. The
 * DataEntityMethod attributes bind each method name to a command type.
 */
namespace Melmedex.MELMEDEX.DataModel
{
    using Melmedex.MELMEDEX.Commands;
    using Melmedex.MELMEDEX.Core.DataTransfer;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Addins.Infrastructure.Interfaces;
    using System;

    /// <summary>
    /// DeprecatedAlias lets data saved under the older entity name still resolve to this type.
    /// </summary>
    [
    DataEntity("MAPDLSolution", 
        Usage = SpecUsage.ConsumedOrProduced, 
        Exposure = ExposureLevel.Internal, 
        DeprecatedAlias = "MELMEDEXResultsData"), 
    DataEntityMethod("AcquireDataConnection", typeof(AcquireSetupDataConnectionCommand)), 
    DataEntityMethod("RetrieveData", typeof(RetrieveSetupDataCommand)), 
    DataEntityMethod("ReleaseDataConnection", typeof(ReleaseSetupDataConnectionCommand))
    ]
    public class ResultsDataObject : TransferFileDataObject, ITransferData
    {
        // Methods
        public ResultsDataObject(string name, DataObjectContainer cont)
            : base(name, cont)
        {
        }
        
        /// <summary>
        /// The returned Guid identifies the connection; callers pass it back to RetrieveData and
        /// ReleaseDataConnection.
        /// </summary>
        public Guid AcquireDataConnection(IFullContext context, ITransferDataArgs args)
        {
            return MELMEDEXDataTransferHelper.AcquireDataConnection(context, base.GetDataReference(), args);
        }
        
        /// <summary>
        /// The result is whatever data reference the helper returns for this object's data and the
        /// given key.
        /// </summary>
        public DataReference RetrieveData(IFullContext context, Guid connectionKey)
        {
            return MELMEDEXDataTransferHelper.RetrieveData(context, base.GetDataReference(), connectionKey);
        }

        public void ReleaseDataConnection(IFullContext context, Guid connectionKey)
        {
            MELMEDEXDataTransferHelper.ReleaseDataConnection(context, base.GetDataReference(), connectionKey); 
        }        
    }

    /// <summary>
    /// This entity uses the same three command types as ResultsDataObject but derives from
    /// AuxiliaryFileDataObject instead of TransferFileDataObject.
    /// </summary>
    [
    DataEntity("MAPDLResults", 
        Usage = SpecUsage.ConsumedOrProduced, 
        Exposure = ExposureLevel.Internal, 
        DeprecatedAlias = "MELMEDEXSolverData"), 
    DataEntityMethod("AcquireDataConnection", typeof(AcquireSetupDataConnectionCommand)), 
    DataEntityMethod("RetrieveData", typeof(RetrieveSetupDataCommand)),
    DataEntityMethod("ReleaseDataConnection", typeof(ReleaseSetupDataConnectionCommand))
    ]    
    public class SolverDataDataObject : AuxiliaryFileDataObject, ITransferData
    {
        // Methods
        public SolverDataDataObject(string name, DataObjectContainer cont) : base(name, cont)
        {
        }
        
        /// <summary>
        /// Acquisition logic is shared with ResultsDataObject through the same helper call; only
        /// the data reference passed in differs.
        /// </summary>
        public Guid AcquireDataConnection(IFullContext context, ITransferDataArgs args)
        {
            return MELMEDEXDataTransferHelper.AcquireDataConnection(context, base.GetDataReference(), args);
        }
        
        public DataReference RetrieveData(IFullContext context, Guid connectionKey)
        {
            return MELMEDEXDataTransferHelper.RetrieveData(context, base.GetDataReference(), connectionKey);
        }

        /// <summary>
        /// The key passed here should be the one obtained from AcquireDataConnection on this same
        /// object.
        /// </summary>
        public void ReleaseDataConnection(IFullContext context, Guid connectionKey)
        {
            MELMEDEXDataTransferHelper.ReleaseDataConnection(context, base.GetDataReference(), connectionKey);
        }
    }
}	
