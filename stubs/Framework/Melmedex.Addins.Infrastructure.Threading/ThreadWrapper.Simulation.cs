// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.Threading
{
    public partial class ThreadWrapper
    {
        /// <summary>Waits for the thread at most the time given; true when it ended, its failure rethrown.</summary>
        public bool JoinAndRethrow(int millisecondsTimeout)
        {
            if (!thread.Join(millisecondsTimeout))
                return false;
            if (Failure != null)
                Failure.Throw();
            return true;
        }
    }
}
