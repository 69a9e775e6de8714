/*
 * Dataset helpers around native HDF5 calls: a whole-dataset read into pinned one-, two- or
 * three-dimensional arrays, the dataspace lookup and the storage size. Each Read overload pins its
 * buffer inside try/finally, so the pin is freed even when ReadInIntPr throws on a negative
 * status.
 */
using System;
using System.Runtime.InteropServices;

using Melviren.HDF5.Interop;

namespace MechanicalTools
{
    public static class H5DExt
    {
        [DllImport("hdf5.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int H5Dread(int dataset_id, int memtype_id, int memspace_id, int filespace_id, int propertylist_id, IntPtr buf);
        [DllImport("hdf5.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int H5Dget_space(int dataset_id);
        [DllImport("hdf5.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern UInt64 H5Dget_storage_size(int dataSetId);

        /// <summary>
        /// Passing 0 for the memory space, file space and transfer property list is the HDF5 "all"
        /// selection with default properties, the same 0 that H5SExt.ALL names. The whole dataset
        /// is therefore read into the buffer.
        /// </summary>
        private static void ReadInIntPr(H5DatasetId dataSetId, H5DataTypeId memTypeId, IntPtr ptr)
        {
            int ierr = H5DExt.H5Dread(dataSetId.Id, memTypeId.Id, 0, 0, 0, ptr);
            if (ierr < 0)
            {
                throw new HDF5Exception("H5Dread failed in HDF5.");
            }
        }
        public static void Read<T>(H5DatasetId dataSetId, H5DataTypeId memTypeId, T[] buffer)
        {
            GCHandle h = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try
            {
                IntPtr ptr = h.AddrOfPinnedObject();
                ReadInIntPr(dataSetId, memTypeId, ptr);
            }
            finally
            {
                h.Free();
            }
        }

        /// <summary>
        /// .NET rectangular arrays are contiguous in row-major order, the same layout as HDF5's C
        /// order. A [rows, cols] buffer therefore receives a two-dimensional dataset element for
        /// element.
        /// </summary>
        public static void Read<T>(H5DatasetId dataSetId, H5DataTypeId memTypeId, T[,] buffer)
        {
            GCHandle h = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try
            {
                IntPtr ptr = h.AddrOfPinnedObject();
                ReadInIntPr(dataSetId, memTypeId, ptr);
            }
            finally
            {
                h.Free();
            }
        }

        public static void Read<T>(H5DatasetId dataSetId, H5DataTypeId memTypeId, T[, ,] buffer)
        {
            GCHandle h = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try
            {
                IntPtr ptr = h.AddrOfPinnedObject(); ;
                ReadInIntPr(dataSetId, memTypeId, ptr);
            }
            finally
            {
                h.Free();
            }
        }

        /// <summary>
        /// A non-negative result is a new dataspace identifier, wrapped as returned.
        /// </summary>
        public static H5DataSpaceId GetSpace(H5DatasetId datasetId)
        {
            int ierr = H5Dget_space(datasetId.Id);
            if (ierr < 0)
            {
                throw new HDF5Exception("H5Dget_space failed in HDF5.");
            }
            return new H5DataSpaceId(ierr);
        }

        /// <summary>
        /// The native result is passed through as is, with no error check.
        /// </summary>
        public static UInt64 GetStorageSize(H5DatasetId dataSetId)
        {
            return H5Dget_storage_size(dataSetId.Id);            
        }

        
    }
}
