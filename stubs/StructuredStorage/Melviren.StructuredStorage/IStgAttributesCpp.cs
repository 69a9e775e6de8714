// Stand-in of the host's structured storage interop (see README), written from its callers: groups, datasets
// and attributes held in memory.
using System;

namespace Melviren.StructuredStorage
{
    public partial interface IStgAttributesCpp
    {
        IStgAttrCpp AddAttribute(string name, IStgDatatypeCpp type, int rank, IntPtr dims);
        IStgAttrCpp GetAttribute(string name);
    }
}
