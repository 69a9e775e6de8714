// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands.Journal;

namespace Melmedex.Core.Commands
{
    public partial interface IFullContext
    {
        void AddSessionObserver(ISessionObserver observer);
        void RemoveSessionObserver(ISessionObserver observer);
        void AddActivityObserver(IActivityObserver observer);
        void RemoveActivityObserver(IActivityObserver observer);
    }
}
