// Plain stand-in of the host's HDF5 interop (see README): files are opened and read through the native "hdf5.dll"
// stand-in (over the system's HDF5 library); without that library opening one fails with NotSupportedException.
// These calls (links, tables) are not handed on: they refuse.
using System;
using System.Collections.Generic;

namespace Melviren.HDF5.Interop
{
    public static partial class H5L
    {
        public static bool DatasetExists(H5GroupId groupId, string name)
        {
            throw new NotSupportedException("The HDF5 interop stand-in does not hand this call on.");
        }

        public static void GetLinkNamesByType(H5GroupId groupId, List<string> names, H5I.ObjectType type)
        {
            throw new NotSupportedException("The HDF5 interop stand-in does not hand this call on.");
        }
    }
}
