// Stand-in of the host's Melviren.TabularData interop type (not in the code base); written from its callers.
namespace Melviren.TabularData
{
    public static partial class Constants
    {
        /// <summary>The unit text of a value whose unit is not defined.</summary>
        public const string UndefUnitStr = "[undefval]";

        /// <summary>The qualifier that holds the unit of a field variable.</summary>
        public const string FieldUnitsName = "Field Units";
    }
}
