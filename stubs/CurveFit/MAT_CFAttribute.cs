// Stand-in of the native curve-fit engine's attribute record (MAT_CFAttribute), written from the calls of part 022.
using System;

namespace Melviren.ComponentSystem
{
    /// <summary>A named option handed to the curve-fit engine: a string, and buffers holding an int and a double.</summary>
    public struct MAT_CFAttribute
    {
        public string m_pName;
        public string m_sValue;
        public IntPtr m_iValue;
        public IntPtr m_dValue;
    }
}
