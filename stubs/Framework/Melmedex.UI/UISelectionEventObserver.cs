// Stand-in of the host framework (see README): plain working replacement, written from its callers (018's toolbox).
using System;
using Melmedex.Core.Events;

namespace Melmedex.UI
{
    /// <summary>Tells its handlers of each selection change of the views (topic "SELECTION") until stopped.</summary>
    public class UISelectionEventObserver<T> : IEventObserver
    {
        public UISelectionEventObserver(bool start)
        {
            if (start) UIManager.Instance.EventManager.SubscribeTopic(this, "SELECTION");
        }

        public event Action<object, UISelectionEvent> OnReceive;

        public void Stop() { UIManager.Instance.EventManager.Unsubscribe(this); }

        public void Receive(IEvent eventInformation)
        {
            UISelectionEvent selection = eventInformation as UISelectionEvent;
            if (selection != null && OnReceive != null) OnReceive(this, selection);
        }
    }
}
