/*
 * Observer contract with a single OnEnding callback that takes no arguments.
 */
using Melmedex.CFX.Foundation.Data;
using Melmedex.CFX.Foundation.Utils;

namespace Melmedex.CFX.Foundation.Events
{
    public interface ISourceDataLifetimeObserver
    {
        void OnEnding();
    }
}
