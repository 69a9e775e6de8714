/*
 * String constants naming the ProcessInformation and ACLEReleaseRequest event types.
 */
namespace Melmedex.Fluent.Common
{
    public class CortexEventType
    {
        public const string ProcessInformation = "ProcessInformation";

        public const string ACLEReleaseRequest = "ACLEReleaseRequest";
    }
}
