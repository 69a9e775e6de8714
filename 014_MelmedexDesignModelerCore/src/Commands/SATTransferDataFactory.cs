using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.DesignModeler.Core.DataModel;
using Melmedex.Core.Events;

namespace Melmedex.DesignModeler.Core.Commands
{
    /// <summary>
    /// Class to handle the SAT geometry transfer
    /// </summary>
    class SATTransferDataFactory : GeometryExportTransferDataFactory
    {
        /// <summary>
        /// Constructor for the SAT data factory.
        /// </summary>
        /// <param name="context">Command query context this factory is running in.</param>
        /// <param name="container">The geometry container (image) that this factory will operate on.</param>
        public SATTransferDataFactory(IFullContext context, DataContainerReference container)
            : base(context, container, new List<string>(2))
        {
            // A SAT file is used directly; any other suffix is exported to SAT.
            addFileType("SAT");
            // Transfer type for SAT data; it identifies the data object and the export file name.
            _transferType = "SATGeometry";
        }
        

    }
}
