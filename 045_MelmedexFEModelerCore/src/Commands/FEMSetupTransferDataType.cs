/*
 * Enumerates the kinds of data that a setup transfer can carry.
 */
using System.CodeDom.Compiler;

namespace Melmedex.FEModeler.Core.Commands
{
    public enum FEMSetupTransferDataType
    {
        /// <summary>
        /// Zero, the default of an unassigned value, means Unknown.
        /// </summary>
        Unknown = 0,
        FacetedGeometry = 1,
        ParasolidGeometry = 2,
        InputFile = 3,
        FiniteElementModelMaterials = 4,
    } // end enum FEMSetupTransferDataType
    
} // end namespace Melmedex.FEModeler.Core.Commands
