// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.Commands
{
    /// <summary>Told before and after each command or query (activity) runs, by its name, with its arguments.</summary>
    public interface IActivityObserver
    {
        void ActivityAboutToExecute(IFullContext context, string activityName, IDictionary<string, object> arguments);
        void ActivityExecuted(IFullContext context, string activityName, IDictionary<string, object> arguments);
    }
}
