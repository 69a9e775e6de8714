// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Threading;
using Melmedex.Core.Commands;

namespace Melmedex.Addins.Infrastructure.Threading
{
    /// <summary>A background thread that runs its method with the context it was made with as the current one.</summary>
    public partial class ThreadWrapperWithContext : ThreadWrapper
    {
        public ThreadWrapperWithContext(ParameterizedThreadStart method, IFullContext context) : base(method)
        {
            Context = context;
        }

        public IFullContext Context { get; private set; }
    }
}
