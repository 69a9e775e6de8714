using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic;
using System.Collections.Generic;

namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// ProjectSchematic uses this callback to determine if systems can transfer data between components
    /// when creating a new system of any type.
    /// </summary>
    [Query("GetModelCanUseTransfer", Namespace = "AQWA", Exposure = ExposureLevel.Hidden)]
    public class GetModelCanUseTransfer : IQuery
    {
        [Parameter]
        public DataReference SourceComponentTemplate;
        [Parameter]
        public DataReference TargetComponentTemplate;
        /// <summary>Transfer Name</summary>
        [Parameter(IsOptional = true)]
        public string TransferName;
        [Parameter]
        public SystemPropertyDictionary SourceSystemProperties;
        [Parameter]
        public SystemPropertyDictionary TargetSystemProperties;
        [Parameter]
        public IEnumerable<string> TransferDataTypes;
        /// <summary>The data types these container types can transfer.</summary>
        [Parameter(IsReturnValue = true)]
        public Output<List<string>> CanUseDataTypes;

        public void Execute(IQueryContext context)
        {
            bool needsWorkbenchKernelForCanTransfer = false;

            // Only the source template name decides the answer; the target, the transfer name and
            // the system properties are not consulted.
            if (SourceComponentTemplate.Name == "SimulationMeshingModelCellTemplate")
            {
                needsWorkbenchKernelForCanTransfer = true;
            }

            // Returns a copy of every requested data type when the source is the meshing model
            // template, and an empty list otherwise. An empty list refuses the transfer rather
            // than leaving the answer unset. TransferDataTypes is only read on the accepting path.
            Output.SetIfNotNull(CanUseDataTypes, needsWorkbenchKernelForCanTransfer ? new List<string>(TransferDataTypes) : new List<string>());
        }
    }
}
