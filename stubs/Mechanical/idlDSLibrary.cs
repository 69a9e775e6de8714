// Stand-in of the structural editor's DS list interop (see README).
namespace Melmedex.Common.Interop.idlDSLibrary
{
    public partial interface IDSListWrapper
    {
    }
}
