// Stand-in of the host's Melviren.TabularData interop type (not in the code base); written from its callers.
using Melviren.ComponentSystem;

namespace Melviren.TabularData
{
    public partial interface ITabularDataWrite : ITabularData
    {
        void SetDescription(string p_desc);
        void SetName(string p_name);
        void AddQualifier(IQualifier qualifier);
        void ChangeQualifier(string p_qname, string p_newQualification);
        void RemoveQualifier(string p_qname);
    }
}
