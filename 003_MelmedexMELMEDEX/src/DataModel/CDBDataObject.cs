/*
 * Exposes a MAPDL cdb file as the "MAPDLCdb" input entity, still found under its old alias, with
 * its transfer file and auxiliary file references inherited from TransferFileDataObject. The three
 * DataEntityMethod attributes bind the connection methods to setup data commands, and each method
 * forwards to MELMEDEXDataTransferHelper with this object's own data reference. The Guid returned
 * by AcquireDataConnection is the key that RetrieveData and ReleaseDataConnection then take.
 */
using System;
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.MELMEDEX.Core.DataTransfer;
using Melmedex.MELMEDEX.Commands;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.Commands;

namespace Melmedex.MELMEDEX.DataModel
{
    /// <summary>
    /// MELMEDEX data class contains information for MELMEDEX cdb file.
    /// </summary>	
    [DataEntity( "MAPDLCdb", Usage = SpecUsage.Input, Exposure = ExposureLevel.Disallowed, DeprecatedAlias = "ANSYSCBDData")]
    [DataEntityMethod( "AcquireDataConnection", typeof( AcquireSetupDataConnectionCommand ) )]
    [DataEntityMethod( "RetrieveData", typeof( RetrieveSetupDataCommand ) )]
    [DataEntityMethod( "ReleaseDataConnection", typeof( ReleaseSetupDataConnectionCommand ) )]
    public class CDBDataObject : TransferFileDataObject, ITransferData
    {
      
        /// <summary>
        /// The CDBDataObject constructor.
        /// </summary>
        public CDBDataObject( string name, DataObjectContainer cont ) : base( name, cont ) { 
        
            
        }
        
        /// <summary>
        /// Open a data connection.
        /// </summary>
        public Guid AcquireDataConnection( IFullContext context, ITransferDataArgs args )
        {
            // Opens the connection on this object's data reference; keep the returned key for the
            // later retrieve and release calls.
            return MELMEDEXDataTransferHelper.AcquireDataConnection( context, GetDataReference(), args );
        }

        /// <summary>
        /// Retrieve data through an open data connection.
        /// </summary>
        public DataReference RetrieveData( IFullContext context, Guid connectionKey )
        {
            return MELMEDEXDataTransferHelper.RetrieveData( context, GetDataReference(), connectionKey );
        }

        public void ReleaseDataConnection( IFullContext context, Guid connectionKey )
        {
            // Passes the same key to the helper so it can close the connection that
            // AcquireDataConnection opened.
            MELMEDEXDataTransferHelper.ReleaseDataConnection( context, GetDataReference(), connectionKey );
        }
    }
}
