/*
 * Implementers handle an IEvent via HandleEvent; the interface declares nothing else.
 */
using Melmedex.Core.Events;

namespace Melmedex.CFX.Foundation.Events
{
    public interface IProjectAboutToSaveEventHandler
    {
        void HandleEvent(IEvent eventInfo);
    }
}
