// Plain stand-in of the host's HDF5 interop (see README): no HDF5 library is in this build, so files are
// recognised by their signature and opening one fails with NotSupportedException.
using System;

namespace Melviren.HDF5.Interop
{
    public static partial class H5G
    {
        public static H5GroupId Open(H5Id id, string path)
        {
            throw new NotSupportedException("No HDF5 library in this build.");
        }
    }
}
