/*
 * Declares two commands, exposed only at the advanced level, that each take an entity as a data
 * reference; the stop command also takes a cancellation status as a second parameter.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    [Command(Exposure=ExposureLevel.Advanced)]
    public partial class BackgroundTaskReconnect : ICommand
    {
        [Parameter]
        public DataReference Entity;

        public void Execute(IFullContext context)
        {
        }
    }

    [Command(Exposure=ExposureLevel.Advanced)]
    public partial class BackgroundTaskStop : ICommand
    {
        [Parameter]
        public DataReference Entity;

        [Parameter]
        public CommandCancellationStatus InterruptType;

        public void Execute(IFullContext context)
        {
        }
    }
}
