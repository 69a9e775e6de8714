// Stand-in of the host framework (see README): plain working replacement, written from its callers (018's add-in).
using System;
using System.Collections.Generic;
using Melmedex.Core.Events;

namespace Melmedex.UI
{
    public partial class UIManager
    {
        /// <summary>The callbacks that decide, per toolbar button, whether the button is hidden (the stand-in has no toolbar to hide it in).</summary>
        public Dictionary<string, List<Action<GuiInformationContext>>> ToolbarButtonInvisibilityCallbacks { get; } = new Dictionary<string, List<Action<GuiInformationContext>>>();

        public void RegisterToolbarButtonInvisibilityCallback(List<string> buttonNames, Action<GuiInformationContext> callback)
        {
            foreach (string name in buttonNames)
            {
                List<Action<GuiInformationContext>> callbacks;
                if (!ToolbarButtonInvisibilityCallbacks.TryGetValue(name, out callbacks))
                    ToolbarButtonInvisibilityCallbacks[name] = callbacks = new List<Action<GuiInformationContext>>();
                callbacks.Add(callback);
            }
        }
    }

    /// <summary>The names of the project toolbar's buttons.</summary>
    public static class ToolbarButtonNames
    {
        public const string Import = "Import";
        public const string Reconnect = "Reconnect";
        public const string RefreshProject = "RefreshProject";
        public const string UpdateAllDesignPoints = "UpdateAllDesignPoints";
        public const string UpdateProject = "UpdateProject";
    }

    public partial class UIEventManager
    {
        /// <summary>The GUI's event queue hears what the session's event manager publishes (the core's events, as 013's and
        /// 031's observers take them: on the GUI's queue when interactive, else on the core's); the stand-in hands them on
        /// at once, on the publisher's thread. What is published on the GUI's stays on the GUI's.</summary>
        public UIEventManager()
        {
            Melmedex.Core.Framework.Session.Current.EventManager.Subscribe(new CoreEventRelay(this), null);
        }

        private class CoreEventRelay : IEventObserver
        {
            private readonly UIEventManager gui;

            public CoreEventRelay(UIEventManager gui) { this.gui = gui; }

            public void Receive(IEvent published) { gui.Deliver(published); }
        }

        public void SubscribeTopics(IEventObserver observer, System.Collections.Generic.IEnumerable<string> topics)
        {
            foreach (string topic in topics) SubscribeTopic(observer, topic);
        }

        /// <summary>Subscribes the observer to the data events of the entities of a type, in a container (by name), of a
        /// name (null matches any); the GUI's event manager takes the container by its name.</summary>
        public new void SubscribeData(IEventObserver observer, string entityType, string container, string entityName = null)
        {
            base.SubscribeData(observer, entityType, container, entityName);
        }
    }
}
