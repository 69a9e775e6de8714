// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;

namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses
{
    public abstract partial class SystemCouplingParticipant
    {
        /// <summary>Deletes the participant's regions and variables from its container.</summary>
        public void DeleteContainedDataObjects()
        {
            foreach (var region in Regions.ToList()) Container.DeleteDataObject(region);
            foreach (var variable in Variables.ToList()) Container.DeleteDataObject(variable);
            Regions.Clear();
            Variables.Clear();
        }
    }
}
