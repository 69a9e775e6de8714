// Stand-in of the host framework (see README): waiting for the thread, written from the EngineeringData callers.
// The callers' thread methods catch their own exceptions, so there is nothing to rethrow here.
namespace Melmedex.Addins.Infrastructure.Threading
{
    public partial class ThreadWrapper
    {
        public void JoinAndRethrow()
        {
            thread.Join();
        }
    }
}
