/*
 * Declares a hidden data entity whose behaviour comes entirely from
 * DownstreamAwareDataTransferProvider. The class adds only a Type constant holding the entity name
 * and two constructors that pass the name, and optionally the container, to the base.
 */
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Simulation.Core.DataModel
{
    [DataEntity("SimulationSolutionOutputProvider", Exposure = ExposureLevel.Hidden)]
    public class SimulationSolutionOutputProvider : DownstreamAwareDataTransferProvider
    {
        public const string Type = "SimulationSolutionOutputProvider";

        public SimulationSolutionOutputProvider(string name) : base(name)
        {

        }

        public SimulationSolutionOutputProvider(string name, DataObjectContainer container) : base(name, container)
        {
        }
    }
}
