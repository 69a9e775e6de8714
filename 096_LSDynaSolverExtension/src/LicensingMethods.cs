using System.Runtime.InteropServices;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// Public methods regarding LS DYNA licensing service.
    /// </summary>
    static class LicensingMethods
    {
        /// <summary>
        /// License Manager client to contact LS DYNA License Manager server.
        /// </summary>
        /// <returns>The response code from the server.</returns>
        [DllImport("ACTDynaExtensionServices.dll", CharSet = CharSet.Unicode)]
        public static extern int fnLicenseManagerClient();
    }
}
