/*
 * Reads a container's VistaTF setup entity under a read lock and returns its real-gas option when
 * the fluid option is real gas, or air otherwise.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using static Melmedex.VistaTF.DataModel.Data.Setup;

namespace Melmedex.VistaTF.DataModel.Queries
{
    [Query("GetRealGasOption", Namespace = "Turbo", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Unsupported)]
    public class GetRealGasOptionQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsReturnValue = true)]
        public Output<RealGas> RealGasOption;

        //Executes the query
        public void Execute(IQueryContext context)
        {
            DataContainerReference container = Container;

            using (context.ContainerReadLock(container))
            {
                // Assumes the container holds at least one setup entity; only the first is read.
                var dataEntity =
                    context.Project.GetDataReferencesByType(container, "VistaTFSetup")[0];

                // Any stored RealGasOption is ignored for other fluid types, so callers get air as
                // a default.
                if ((FluidType)context.Project.GetProperty(dataEntity, "FluidOption") == FluidType.RealGas)
                    RealGasOption.Set((RealGas)context.Project.GetProperty(dataEntity, "RealGasOption"));
                else
                    RealGasOption.Set(RealGas.Air);
              
            }
        }
    }
}
