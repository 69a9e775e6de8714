using Melmedex.Core.Commands;
using Melmedex.Fluent.Common;
using Melmedex.Fluent.Cortex;

namespace Melmedex.Fluent.Data
{
    /// <summary>The communicator of a Fluent cell: launches the platform's Fluent program and ends it with (exit).</summary>
    public class FluentCommunicator : CortexCommunicator
    {
        public FluentCommunicator(ICortexDrivenApp app, IFullContext context) : base(app, context)
        {
        }

        protected override string _GetExitCommand()
        {
            return "(exit)";
        }

        protected override string _GetExecutableName()
        {
            return CommonUtilities.GetExecutableName();
        }
    }
}
