// Stand-in of the host's structured storage interop (see README), written from its callers: groups, datasets
// and attributes held in memory.
using System;

namespace Melviren.StructuredStorage
{
    public partial class StgDatatypeCppImpl : IStgDatatypeCpp
    {
        public _ANSSTGDT TypeClass { get; private set; }

        public void SetTypeClass(_ANSSTGDT typeClass)
        {
            TypeClass = typeClass;
        }

        public void Close()
        {
        }

        /// <summary>Bytes of one element; a string is handed over as a pointer to its ANSI text, a BSTR slot holds 64 bits.</summary>
        internal int ElementSize
        {
            get
            {
                switch (TypeClass)
                {
                    case _ANSSTGDT.kDTInt:
                    case _ANSSTGDT.kDTInt32:
                        return 4;
                    case _ANSSTGDT.kDTString:
                        return IntPtr.Size;
                    default:
                        return 8;
                }
            }
        }
    }
}
