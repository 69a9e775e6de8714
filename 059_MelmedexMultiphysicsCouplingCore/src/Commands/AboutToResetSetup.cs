/*
 * Defines a hidden add-in command that takes one container reference. Argument validation rejects
 * a null reference. Execution only writes a console message naming the command's own type and
 * changes no data.
 */
using System;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.Addins.Infrastructure.CommandUtilities;

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    /// <summary>
    ///  This is the implementation of the AboutToResetSetup command.
    /// </summary>
    [Command("AboutToResetSetup", Namespace = "MultiphysicsCoupling", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Hide)]
    public class AboutToResetSetup : CommandHelper
    {
        /// <summary>The container the command will operate on</summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Uses GetType(), so the message reports the runtime type name; a subclass would print its
        /// own name rather than AboutToResetSetup.
        /// </summary>
        public override void ExecuteCommand(IFullContext context)
        {
            Console.WriteLine("In MultiphysicsCoupling add-in {0} command.", GetType().Name);
        }

        // Validate container is not null
        public override void ValidateArguments(IFullContext context)
        {
            // Only null is rejected; any non-null reference passes, whatever container it points
            // at.
            if (Container == null)
            {
                throw new ArgumentException("Container cannot be null.");
            }
        }
    }
}
