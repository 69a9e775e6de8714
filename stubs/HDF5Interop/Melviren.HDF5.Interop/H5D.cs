// Plain stand-in of the host's HDF5 interop (see README): files are opened and read through the native "hdf5.dll"
// stand-in (over the system's HDF5 library); without that library opening one fails with NotSupportedException.
using System;

namespace Melviren.HDF5.Interop
{
    public static partial class H5D
    {
        public static H5DatasetId Open(H5GroupId groupId, string name)
        {
            return new H5DatasetId(Native.Check(Native.H5Dopen2(groupId.Id, name, 0), "H5Dopen2"));
        }

        public static void Close(H5DatasetId dataSetId)
        {
            Native.H5Dclose(dataSetId.Id);
        }

        public static H5DataTypeId GetDataType(H5DatasetId dataSetId)
        {
            return new H5DataTypeId(Native.Check(Native.H5Dget_type(dataSetId.Id), "H5Dget_type"));
        }
    }

    public static partial class H5S
    {
        public static int GetSimpleExtentNPoints(H5DataSpaceId spaceId)
        {
            long points = Native.H5Sget_simple_extent_npoints(spaceId.Id);
            if (points < 0)
                throw new HDF5Exception("H5Sget_simple_extent_npoints failed in HDF5.");
            return (int)points;
        }
    }

    public static partial class H5T
    {
        public enum CSET
        {
            ASCII,
            UTF8
        }
    }
}
