// Stand-in of the CAD-integration COM interop assemblies (outside code, see README), written from their callers.
namespace Melmedex.Common.Interop.DSPartMgr
{
    /// <summary>The part manager's PLM check-in session. It holds no PLM licence: preparing a check-in always
    /// reports the licence refused.</summary>
    public class DSPartMgr
    {
        private bool _initialized;

        public void Initialize()
        {
            _initialized = true;
        }

        public void PrepareTeamcenterCheckIn(ref string errorMessage)
        {
            errorMessage = _initialized ? "No licence is available for the PLM check-in." : "The part manager is not initialized.";
        }

        public void CleanupTeamcenterCheckIn(string processFileName, out string errorMessage)
        {
            errorMessage = string.Empty;
            _initialized = false;
        }
    }
}
