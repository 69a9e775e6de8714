// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.DesignPoints
{
    public partial class DesignPointFileRemapObserver
    {
        /// <summary>Stops following design points; the stand-in follows none.</summary>
        public void Unsubscribe() { }
    }
}
