using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.DesignModeler.Core.DataModel;

namespace Melmedex.DesignModeler.Core.Commands
{
    /// <summary>
    /// Factory for ANF transfer type.
    /// </summary>
    /// 
    class ANFTransferDataFactory : GeometryExportTransferDataFactory
    {
        /// <summary>
        /// Constructor for the ANF transfer factory.
        /// </summary>
        /// <param name="context">Command query context this factory is run with.</param>
        /// <param name="container">The geometry container (image) containing the new ANF transfer data upon success.</param>
        public ANFTransferDataFactory(IFullContext context, DataContainerReference container)
            : base(context, container, new List<string>(1))
        {
            // An ANF geometry file is passed through directly without an export.
            addFileType("ANF");
            // Transfer type string for ANF data; ResolveTargetFilePath receives it when naming
            // exported files.
            _transferType = "ANFGeometry";
        }
    }
}
