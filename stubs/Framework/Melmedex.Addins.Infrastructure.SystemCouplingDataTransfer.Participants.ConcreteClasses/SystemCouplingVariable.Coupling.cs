// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses
{
    public partial class SystemCouplingVariable
    {
        public VariableExposure Exposure { get; set; }
    }
}
