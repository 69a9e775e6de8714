// Plain stand-in of the host's HDF5 interop (see README): marshalling helpers, written from their callers (097).
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Melviren.HDF5.Interop
{
    public static class MarshalUtility
    {
        /// <summary>The zero-terminated UTF-8 string at the pointer.</summary>
        public static string PtrToStringUTF8(IntPtr ptr)
        {
            if (ptr == IntPtr.Zero)
                return null;
            int length = 0;
            while (Marshal.ReadByte(ptr, length) != 0)
                length++;
            byte[] bytes = new byte[length];
            Marshal.Copy(ptr, bytes, 0, length);
            return Encoding.UTF8.GetString(bytes);
        }
    }
}
