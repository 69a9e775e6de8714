using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.CFX.Foundation.Data;

namespace Melmedex.CFX.CFXCore.Data
{
    /// <summary>
    /// The transfer data object for the CFX setup.
    /// It exposes the solver input file references held by its CFXSetupSource.
    /// </summary>
    [DataEntity("CFXSetup", Usage = SpecUsage.Output, Exposure = ExposureLevel.Public)]
    public class CFXSetupProvider : TransferDataObject
    {
        /// <summary>
        /// DataReference pointing to the CFXSetupSource's solver input file object
        /// </summary>
        [Spec(Access = SpecAccess.Read)]
        public DataReference CFXSolverInputFile;

        /// <summary>
        /// DataReference pointing to the cached MELMEDEX input file
        /// </summary>
        [Spec(Access = SpecAccess.Read)]
        public DataReference MAPDLSolverInputFile;

        /// <summary>
        /// Initializes a new instance of the <see cref="CFXSetupProvider" /> class.
        /// </summary>
        /// <param name="sourceRef">The source reference.</param>
        /// <param name="container">The container.</param>
        public CFXSetupProvider(DataReference sourceRef, DataObjectContainer container)
            : base(sourceRef, container)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CFXSetupProvider" /> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="container">The container.</param>
        public CFXSetupProvider(string name, DataObjectContainer container)
            : base(name, container)
        {
        }

        /// <summary>
        /// Retrieves the data reference.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="connectionKey">The connection key.</param>
        /// <returns>
        /// The requested data reference
        /// </returns>
        protected override DataReference DoRetrieveData(IFullContext context, Guid connectionKey)
        {
            // Locking container before retrieving the data source
            CFXSetupSource setupSource;
            // The using block releases the read lock as soon as DataSource has been read, so the
            // calls below run without holding it.
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                setupSource = this.DataSource as CFXSetupSource;
            }

            // The solver input file is fetched through the context on every request, while the
            // structural input file below is taken from the source's cached property.
            var solverInputFile = setupSource.GetSolverInputFile(context);
            this.CFXSolverInputFile = solverInputFile;

            var solverInputFileEntry = setupSource.CachedMELMEDEXInputFile;
            this.MAPDLSolverInputFile = solverInputFileEntry;

            // Both fields are assigned before this object's own reference is returned, so a
            // consumer reading through that reference sees the values set by this request.
            return this.GetDataReference();
        }
    }
}
