using System.CodeDom.Compiler;

namespace Melmedex.FEModeler.Core.Commands
{
    public enum FEMGeometryTransferDataType
    {
        /// <summary>
        /// Unknown is 0, so an unassigned value reads as Unknown.
        /// </summary>
        Unknown = 0,
        Geometry = 1,
    } // end enum FEMGeometryTransferDataType
    
} // end namespace Melmedex.FEModeler.Core.Commands
