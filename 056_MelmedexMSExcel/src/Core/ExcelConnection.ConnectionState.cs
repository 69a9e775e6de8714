using System;
using Melmedex.MSExcel.ExcelDriver;
using Melmedex.Utilities;

namespace Melmedex.MSExcel.Core
{
    public sealed partial class ExcelConnection
    {
        /// <summary>
        /// Traces each change of the state of the connection to the spreadsheet application.
        /// </summary>
        private void HelperConnectionStateHasChanged(object sender, EventArgs e)
        {
            var change = e as ConnectionStateHasChangedEventArgs;
            if (change != null)
            {
                TraceWriter.WriteLine("Excel {0} connection state changed from {1} to {2}.", change.Version, change.OldState, change.NewState);
            }
        }
    }
}
