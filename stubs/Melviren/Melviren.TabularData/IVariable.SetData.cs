// Stand-in of the host's Melviren.TabularData interop type (not in the code base); the members part 022 calls.
namespace Melviren.TabularData
{
    public partial interface IVariable
    {
        void SetDoubleData(uint index, double data);
        void SetStringData(uint index, string data);
    }
}
