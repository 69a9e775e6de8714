/*
 * Handler contract whose HandleEvent method takes one IEvent and returns void.
 */
using Melmedex.Core.Events;

namespace Melmedex.CFX.Foundation.Events
{
    public interface IEventForEditorHandler
    {
        void HandleEvent(IEvent eventInfo);
    }
}
