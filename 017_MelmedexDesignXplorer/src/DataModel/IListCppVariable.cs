/*
 * Adds settable paired X and Y data lists to a tabular variable's contract.
 */
using Melviren.ComponentSystem;
 
namespace Melmedex.DesignXplorer.DataModel
{
    internal interface IListCppVariable : IDXVariableInfo
    {    
        Melviren.ComponentSystem.IListCpp XData { get; set; }
        Melviren.ComponentSystem.IListCpp YData { get; set; }

    }
}
