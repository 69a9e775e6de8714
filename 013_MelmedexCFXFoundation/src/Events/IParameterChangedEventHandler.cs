/*
 * One-method handler contract: HandleEvent accepts an IEvent and returns nothing.
 */
using Melmedex.Core.Events;

namespace Melmedex.CFX.Foundation.Events
{
    public interface IParameterChangedEventHandler
    {
        void HandleEvent(IEvent eventInfo);
    }
}
