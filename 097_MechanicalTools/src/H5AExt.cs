/*
 * Thin wrappers over the native HDF5 attribute functions for reading data, getting metadata and
 * getting the datatype. Each wrapper turns a negative status code into an HDF5Exception. Read pins
 * a managed array so the native call can write into it directly.
 */
using System;
using System.Runtime.InteropServices;

using Melviren.HDF5.Interop;

namespace MechanicalTools
{
    public static class H5AExt
    {
        [DllImport("hdf5.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int H5Aread(int attr_id, int dtype_id, IntPtr buf);
        [DllImport("hdf5.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int H5Aget_info(int loc_id, ref H5AttributeInfo info);
        [DllImport("hdf5.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int H5Aget_type(int attr_id);

        /// <summary>
        /// The buffer must be large enough for the whole attribute in the given memory type,
        /// because the native call writes straight into the pinned array with no length passed.
        /// </summary>
        public static void Read<T>(H5AttributeId attributeId, H5DataTypeId dataTypeId, T[] buffer)
        {
            GCHandle h = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            IntPtr ptr = h.AddrOfPinnedObject();
            int ierr = H5Aread(attributeId.Id, dataTypeId.Id, ptr);
            // When the read fails, the pinned handle is released before the exception is thrown.
            if (ierr < 0)
            {
                h.Free();
                throw new HDF5Exception("H5Aread failed in HDF5.");
            }
            h.Free();
        }

        /// <summary>
        /// The native call fills the struct in place through the ref parameter.
        /// </summary>
        public static H5AttributeInfo GetInfo(H5AttributeId attributeId)
        {
            H5AttributeInfo info = new H5AttributeInfo();
            int ierr = H5AExt.H5Aget_info(attributeId.Id, ref info);
            if (ierr < 0)
                throw new HDF5Exception("H5Aget_info failed in HDF5.");   
            return info;
        }

        /// <summary>
        /// A non-negative result is the new datatype identifier, and it is wrapped as returned.
        /// </summary>
        public static H5DataTypeId GetDataType(H5AttributeId attributeId)
        {
            int ierr;
            if ((ierr = H5AExt.H5Aget_type(attributeId.Id)) < 0)
            {
                throw new HDF5Exception("H5Dget_type failed in HDF5.");   
            }
            return new H5DataTypeId(ierr);
        }

        
    }
}
