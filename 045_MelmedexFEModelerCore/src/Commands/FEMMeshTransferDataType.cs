using System.CodeDom.Compiler;

namespace Melmedex.FEModeler.Core.Commands
{
    public enum FEMMeshTransferDataType
    {
        /// <summary>
        /// Unknown is 0, so an unassigned value reads as Unknown.
        /// </summary>
        Unknown = 0,
        ACMOFile = 1,
        Composites = 2,
    } // end enum FEMMeshTransferDataType
    
} // end namespace Melmedex.FEModeler.Core.Commands
