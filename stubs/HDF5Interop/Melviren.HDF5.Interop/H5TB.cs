// Plain stand-in of the host's HDF5 interop (see README): files are opened and read through the native "hdf5.dll"
// stand-in (over the system's HDF5 library); without that library opening one fails with NotSupportedException.
// These calls (links, tables) are not handed on: they refuse.
using System;

namespace Melviren.HDF5.Interop
{
    public static partial class H5TB
    {
        public static void GetTableInfo(H5GroupId groupId, string tableName, out long fields, out long records)
        {
            throw new NotSupportedException("The HDF5 interop stand-in does not hand this call on.");
        }

        public static partial class UTF8
        {
            public static void ReadTable(H5GroupId groupId, string tableName, ref string[] data)
            {
                throw new NotSupportedException("The HDF5 interop stand-in does not hand this call on.");
            }
        }
    }
}
