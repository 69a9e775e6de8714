/*
 * Lets a variable data iterator be loaded with X and Y lists, a previous Y list and a unit.
 */
using Melviren.ComponentSystem;
using System.Collections.Generic;
using Melviren.TabularData;
 
namespace Melmedex.DesignXplorer.DataModel
{
    internal interface IListCppVariableDataIter : IVariableDataIter
    {
        void SetData(IListCpp xlist, IListCpp ylist, List<object> previous_ylist, string unit);
    }
}
