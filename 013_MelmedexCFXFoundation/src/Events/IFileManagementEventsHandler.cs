/*
 * Implementers receive each dispatched IEvent through one void HandleEvent method.
 */
using Melmedex.Core.Events;

namespace Melmedex.CFX.Foundation.Events
{
    public interface IFileManagementEventsHandler
    {
        void HandleEvent(IEvent eventInfo);
    }
}
