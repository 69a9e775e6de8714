// Stand-in of the tabular data library (see README): plain working replacement, written from its callers.
namespace Melviren.TabularData
{
    public partial interface IVariableInfo
    {
        /// <summary>The type of the variable's values (031's lower-matrix table reads it before reading a value).</summary>
        DatamType DataType { get; }
    }
}
