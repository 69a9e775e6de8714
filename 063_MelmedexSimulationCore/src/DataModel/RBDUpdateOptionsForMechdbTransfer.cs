/*
 * Declares a data entity that can sit in a SimulationSolution container and takes all its
 * update-option behaviour from StaticUpdateOptionsForCdbTransfer. The attribute attaches an
 * applicability handler, and the class itself adds nothing beyond passing the name and container
 * to the base.
 */
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Simulation.Core.DataModel
{
    [DataEntity("RBDUpdateOptionsForMechdbTransfer", ContainerTypes = "Melmedex.Simulation.Core.Addin:SimulationSolution", Exposure = ExposureLevel.Basic, Usage = SpecUsage.Public, MemberApplicabilityHandler = typeof(RBDUpdateOptionsForMechdbTransferApplicabilityHandler))]
    public class RBDUpdateOptionsForMechdbTransfer : StaticUpdateOptionsForCdbTransfer, IResettable, ICleanable, IDeletable
    {
        public RBDUpdateOptionsForMechdbTransfer(string name, DataObjectContainer container) : base(name, container)
        {
        }
    }
}
