/*
 * Handler contract with a single void HandleEvent method taking IEvent.
 */
using Melmedex.Core.Events;

namespace Melmedex.CFX.Foundation.Events
{
    public interface IProjectSavedEventHandler
    {
        void HandleEvent(IEvent eventInfo);
    }
}
