// Stand-in of the host's structured storage interop (see README), written from its callers: groups, datasets
// and attributes held in memory.
using System;

namespace Melviren.StructuredStorage
{
    public partial interface IStgAttrCpp
    {
        void Write(IntPtr data);
        void Read(IntPtr data);
        IntPtr GetDimensions();
        void Close();
    }
}
