/*
 * Represents a MAPDL database file as the "MAPDLDatabase" input entity, still found under its
 * deprecated alias, with its transfer and auxiliary file references inherited from
 * TransferFileDataObject. Acquire, retrieve and release are bound to setup data commands by
 * DataEntityMethod attributes, and each one hands this object's data reference to
 * MELMEDEXDataTransferHelper. A caller acquires a Guid key first, uses it to retrieve a
 * DataReference, then releases the connection with the same key.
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
    /// MELMEDEX data class contains information for MELMEDEX database file.
    /// </summary>	
    [DataEntity( "MAPDLDatabase", Usage = SpecUsage.Input, Exposure = ExposureLevel.Disallowed, DeprecatedAlias = "MELMEDEXDatabaseData" )]
    [DataEntityMethod( "AcquireDataConnection", typeof( AcquireSetupDataConnectionCommand ) )]
    [DataEntityMethod( "RetrieveData", typeof( RetrieveSetupDataCommand ) )]
    [DataEntityMethod( "ReleaseDataConnection", typeof( ReleaseSetupDataConnectionCommand ) )]
    public class DatabaseDataObject : TransferFileDataObject, ITransferData
    {
        /// <summary>
        /// The DatabaseDataObject constructor.
        /// </summary>
        public DatabaseDataObject( string name, DataObjectContainer cont ) : base( name, cont ) { 
        
            
        }
        
        /// <summary>
        /// Open a data connection.
        /// </summary>
        public Guid AcquireDataConnection( IFullContext context, ITransferDataArgs args )
        {
            return MELMEDEXDataTransferHelper.AcquireDataConnection( context, GetDataReference(), args );
        }

        /// <summary>
        /// Retrieve data through an open data connection.
        /// </summary>
        public DataReference RetrieveData( IFullContext context, Guid connectionKey )
        {
            // Returns whatever DataReference the helper yields for the connection identified by
            // the key.
            return MELMEDEXDataTransferHelper.RetrieveData( context, GetDataReference(), connectionKey );
        }

        public void ReleaseDataConnection( IFullContext context, Guid connectionKey )
        {
            // Ends the connection; the key must be the one AcquireDataConnection returned.
            MELMEDEXDataTransferHelper.ReleaseDataConnection( context, GetDataReference(), connectionKey );
        }
    }
}
