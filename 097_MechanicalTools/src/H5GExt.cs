/*
 * Group helpers over native HDF5 calls: count a group's members, read a member's name by index,
 * and walk the members by index with a callback. The iterate method combines the other two to
 * visit objects in index order and lets the caller resume from where a walk stopped.
 */
using System;
using System.Runtime.InteropServices;

using Melviren.HDF5.Interop;

namespace MechanicalTools
{
    public static class H5GExt
    {
        [DllImport("hdf5.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int H5Gget_num_objs(int groupOrFileId, ref UInt64 size);
        [DllImport("hdf5.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern Int64 H5Gget_objname_by_idx(Int32 group_id, UInt64 index, IntPtr name, UInt64 length);

        /// <summary>
        /// The count comes back through the ref parameter and is returned as a signed value.
        /// </summary>
        public static Int64 GetNumObjects(H5GroupId groupId)
        {
            UInt64 size = 0;
            int ierr = H5Gget_num_objs(groupId.Id, ref size);
            if (ierr < 0)
                throw new HDF5Exception("H5Gget_num_objs failed in HDF5.");

            return (Int64)size;
        }

        /// <summary>
        /// Uses two calls: the first passes no buffer to learn the name length, and the second
        /// fills a buffer with one extra slot for the terminator. For a name such as "mesh", the
        /// first call returns 4 and the buffer holds 5 chars. A length of 0 returns an empty
        /// string, and a negative length throws.
        /// </summary>
        public static string GetObjectNameByIndex(H5GroupId groupId, UInt64 index)
        {
            string name = "";
            Int64 size = H5Gget_objname_by_idx(groupId.Id, index, IntPtr.Zero, 0);
            if (size > 0)
            {
                char[] charArray = new char[size + 1];
                GCHandle handle = GCHandle.Alloc(charArray, GCHandleType.Pinned);
                IntPtr ptr = handle.AddrOfPinnedObject();
                H5Gget_objname_by_idx(groupId.Id, index, ptr, (UInt64)(size + 1));

                // The bytes written into the pinned char buffer are decoded as UTF-8 rather than
                // read as UTF-16 chars.
                name = MarshalUtility.PtrToStringUTF8(ptr);
                handle.Free();
            }

            if(size < 0)
                throw new HDF5Exception("H5Gget_objname_by_idx failed in HDF5.");

            return name;
        }
        /// <summary>
        /// Opens the named group under Id and calls func for each object from startIndex on.
        /// startIndex is advanced past every visited object, including the one that stopped the
        /// walk. With 5 objects, a start of 2 and a callback returning 1 at index 3, startIndex
        /// ends at 4 and the method returns 1. A full walk returns the last callback result, which
        /// is 0.
        /// </summary>
        public static int iterate(H5Id Id, string groupName, Func<H5GroupId, string, object, int> func, object parameters, ref int startIndex)
        {
            H5GroupId groupId = H5G.Open(Id, groupName);

            int ierr = 0;
            try
            {
                // The member count is read once, before the loop starts.
                Int64 numObjects = H5GExt.GetNumObjects(groupId);

                while (startIndex < numObjects)
                {
                    string objectName = H5GExt.GetObjectNameByIndex(groupId, (UInt64)startIndex);
                    ierr = func(groupId, objectName, parameters);
                    // A negative callback result throws, and the opened group is still closed. A
                    // positive result stops the loop and is returned.
                    if (ierr < 0)
                        throw new  HDF5Exception("H5Giterate failed in HDF5.");
                    ++startIndex;
                    if (ierr > 0)
                        break;
                }
            }
            finally
            {
                H5G.Close(groupId);
            }

            return ierr;
        }
    }
}
