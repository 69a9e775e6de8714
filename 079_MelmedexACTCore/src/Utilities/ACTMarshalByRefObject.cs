using System.Security.Permissions;

namespace Melmedex.ACT.Core.Utilities
{
    /// <summary>
    /// Base class allowing ACT objects to be passed across the AppDomain and process boundaries. 
    /// </summary>
    public class ACTMarshalByRefObject : System.MarshalByRefObject
    {
        /// <summary>
        /// Obtains a lifetime service object to control the lifetime policy for this instance.
        /// </summary>
        /// <returns>Always null</returns>
        [SecurityPermission(SecurityAction.Demand, Infrastructure = true)]
        public override object InitializeLifetimeService()
        {
            // Returning null gives the remoted object an unlimited lease, so lease expiry never
            // disconnects it while its AppDomain lives.
            return null;
        }
    }
}
