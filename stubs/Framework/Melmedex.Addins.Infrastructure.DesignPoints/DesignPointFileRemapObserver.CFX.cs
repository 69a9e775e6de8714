// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.DesignPoints
{
    public partial class DesignPointFileRemapObserver
    {
        /// <summary>Ends the registration; the stand-in has no design points whose files it would follow.</summary>
        public void Unsubscribe() { }
    }
}
