using System;
using Melmedex.Core.Commands;
using Melmedex.CFX.Foundation.Data;

namespace Melmedex.CFX.Foundation.Utils {

    /// <summary>
    /// Pattern for code that has to set the disable and enable parameter immediate processing in a source data object
    /// in a single block.
    /// 
    /// For example:
    /// 
    /// doc.DataObjects.DisableImmediateParameterProcessing();
    /// // do other stuff;
    /// doc.DataObjects.EnableImmediateParameterProcessing();
    /// 
    /// can be replaced with
    /// 
    ///  using( new DelayedParameterProcessorBlock( context, doc.DataObjects ) )
    ///  {
    ///    // do other stuff
    ///  }
    ///  
    /// The dispose methods will still be called even if an exception is hit.
    /// </summary>
    public class DelayedParameterProcessorBlock : IDisposable {
    
        // standard boolean to indicate whether we have disposed of ourselves yet
        bool disposed = false;

        readonly IFullContext context;
        readonly CUESourceDataObject sourceDataObject;
            

        /// <summary>
        /// Immediate processing is disabled as soon as the block is created, so the block must be
        /// disposed to turn it back on.
        /// </summary>
        public DelayedParameterProcessorBlock( IFullContext context, CUESourceDataObject sourceDataObject) {
            this.context = context;
            this.sourceDataObject = sourceDataObject;
            this.sourceDataObject.DisableImmediateParameterProcessing();
        }

        /// <summary>
        /// A safety net only: cached parameters are processed on the finalizer thread, at a time
        /// nobody controls.
        /// </summary>
        ~DelayedParameterProcessorBlock() {
            DoDispose();
        }

        // Implement IDisposable to perform cleanup.
        public void Dispose() {
            DoDispose();
            // Dispose has already done the work, so the finalizer would only repeat the disposed
            // check.
            GC.SuppressFinalize( this );
        }

        private void DoDispose() {

            // Checking if we have disposed of ourselves yet
            // so that our code is not run again in the event of a non-deterministic call to the destructor
            if( !disposed ) {

                if ( sourceDataObject != null )
                {
                    // Cached parameters are applied before immediate processing is turned back on,
                    // so they are not processed twice.
                    sourceDataObject.ProcessCachedParameters(context);
                    sourceDataObject.EnableImmediateParameterProcessing();
                }
                
                // Set even when sourceDataObject is null, so a second call does nothing.
                disposed = true;
            }
        }
    }
}
