// Stand-in of the host's Melviren.TabularData interop type (not in the code base); written from its callers.
using Melviren.ComponentSystem;

namespace Melviren.TabularData
{
    public partial interface ITabularDataWrite : ITabularData
    {
        new string Name { get; set; }
        ISheet AddSheet(string name, IQualifierIter p_qualifiers);
        ISheet GetSheet(ISheetInfo p_sheetinfo);
        void RemoveSheet(ISheetInfo p_sheetinfo);
        void SetDescription(string p_desc);
        void SetName(string p_name);
        void AddQualifier(IQualifier qualifier);
        void ChangeQualifier(string p_qname, string p_newQualification);
        void RemoveQualifier(string p_qname);
    }
}
