#region Architecture
//// Namespace:                   Melmedex.DesignModeler.Core.DataModel
////
//// Types:                       ITransferDataStatusTracker
//// Description:                 Definition of members related to apis for status (in)validation of transfer data.
////
#endregion

using Melmedex.Core.Commands;

namespace Melmedex.DesignModeler.Core.DataModel
{
    /// <summary>
    /// Definition of members related to apis for status (in)validation of transfer data
    /// </summary>
    public interface ITransferDataStatusTracker
    {
        /// <summary>
        /// Signal a update of the GeometryDataObject Entity
        /// </summary>
        void SignalModified();

        /// <summary>
        /// Generate new Transfer data.
        /// </summary>
        /// <param name="context">Usually it will be either the "Global" or a GeometryDataObject specific Context</param>
        void UpdateTransferData(IFullContext context);

        /// <summary>
        /// Check whether it is necessary to update transfer data
        /// </summary>
        /// <returns>true if recompute is required</returns>
        bool IsTransferDataOutOfDate();

        /// <summary>
        /// Reset the modification signal.
        /// </summary>
        void ResetSignal();
    }
}
