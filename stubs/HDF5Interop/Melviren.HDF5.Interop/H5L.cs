// Plain stand-in of the host's HDF5 interop (see README): no HDF5 library is in this build, so files are
// recognised by their signature and opening one fails with NotSupportedException.
using System;
using System.Collections.Generic;

namespace Melviren.HDF5.Interop
{
    public static partial class H5L
    {
        public static bool DatasetExists(H5GroupId groupId, string name)
        {
            throw new NotSupportedException("No HDF5 library in this build.");
        }

        public static void GetLinkNamesByType(H5GroupId groupId, List<string> names, H5I.ObjectType type)
        {
            throw new NotSupportedException("No HDF5 library in this build.");
        }
    }
}
