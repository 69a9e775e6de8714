using System.Collections.Generic;
using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.GUI
{
    // Interface to help encapsulate common promote/download operations
    // implementied in Design Exploration, Response Surfaces, and SR/MOP
    // Identifies the current view supports promote or download operation
    public interface IPromoteRow
    {
        // tells if a particular row can be promoted
        // due to some error, certain rows cannot be promoted
        // because the input information is insufficient.
        bool CanPromoteRow(int rowIndex);

        // Identifies the data to be promoted, using a row number
        // Returns a Dictionary<parameter, value>
        // where, parameter is an input or output
        // and value is the associated value
        IDictionary<DataReference, string> GetParameterValues(
            int rowIndex, bool inputsOnly);

        // Identifies the DataReference to the table sheet being displayed
        DataReference GetSheetDataReference(int viewRowIndex);
    }
}
