using System;
using System.Collections.Generic;
using Melmedex.Core.Events;
using Melmedex.Core.DataModel;

namespace Melmedex.CFX.Foundation.Events
{
    /// <summary>
    /// Event observer for editor events.  Forwards core events to a given IEventForEditorHandler.
    /// </summary>
    public class EventsForEditorObserver : IEventObserver, ISourceDataLifetimeObserver
    {
        /// <summary>
        /// Which event queue should we used.
        /// </summary>
        public enum EventQueue
        {
            /// <summary>
            /// Observe and process events as they are sent (not through the UI)
            /// </summary>
            Core,

            /// <summary>
            /// Observe and process events through the UI Queue.  Should be used for client side
            /// processing that affects the visual objects.
            /// </summary>
            UI
        };

        /// <summary>
        /// Constructor forwards core events to an IEventForEditorHandler.
        /// </summary>
        /// <param name="handler">Handler that implements the IEventForEditorHandler interface to handle the specific events.</param>
        /// <param name="filter">Event filter.</param>
        /// <param name="queue">Which event queue to receive in.</param>
        public EventsForEditorObserver(IEventForEditorHandler handler, IEventFilter filter, EventQueue queue)
        {
            if (handler == null)
            {
                throw new System.ApplicationException("Must specify a valid handler object.");
            }
            // The handler is stored before the filter check, but a null filter still throws, so a
            // half-built observer is never returned.
            _handler = handler;

            if (filter == null)
            {
                throw new System.ApplicationException("Must specify a valid filter object.");
            }

            // A Core subscription is made unconditionally, while a UI subscription is made only
            // when the UI is running interactively and its event manager exists; otherwise no
            // subscription is made and _subscribed stays false, so this observer never receives
            // events.
            if (queue == EventQueue.Core)
            {
                // Core events are delivered as they are sent, so the handler runs on the sender's
                // thread rather than through the UI queue.
                Core.Events.EventManager.FrameworkInstance.Subscribe(this, filter);
                _subscribed = true;
            }
            else
            {
                //has to be UI, may have an issue but just subscribe to the UI Queue
                if (queue == EventQueue.UI && UI.UIManager.IsRunningInteractively && UI.UIManager.Instance != null && UI.UIManager.Instance.EventManager != null)
                {
                    UI.UIManager.Instance.EventManager.Subscribe(this, filter);
                    _subscribed = true;
                }
            }
            // The queue is recorded even when the UI subscription was skipped, so Unsubscribe
            // later relies on _subscribed rather than on this value.
            _queue = queue;
        }

        /// <summary>
        /// Unsubscribes from events.
        /// </summary>
        public void Unsubscribe()
        {
            // Unsubscribe is idempotent: after the first call _subscribed is false and later
            // calls, including the one from OnEnding, do nothing.
            if (_subscribed)
            {
                if (_queue == EventQueue.Core)
                {
                    // The framework event manager may already be gone at shutdown, so it is
                    // checked before unsubscribing.
                    if (Core.Events.EventManager.FrameworkInstance != null)
                    {
                        Core.Events.EventManager.FrameworkInstance.Unsubscribe(this);
                    }
                }
                else
                {
                    //has to be UI, may have an issue but just unsubscribe to the UI Queue
                    if (UI.UIManager.IsRunningInteractively && UI.UIManager.Instance != null && UI.UIManager.Instance.EventManager != null)
                    {
                        UI.UIManager.Instance.EventManager.Unsubscribe(this);
                    }
                }
            }
            // The flag is cleared even if the manager was unavailable, so no retry is attempted
            // later.
            _subscribed = false;
        }

        /// <summary>
        /// Handles events coming in from the Framework
        /// </summary>
        /// <param name="eventInfo">The Melmedex event that is to be handled</param>
        public void Receive(IEvent eventInfo)
        {
            // Every event that passed the subscription filter is forwarded unchanged; this
            // observer applies no filtering of its own.
            _handler.HandleEvent(eventInfo);
        }

        #region Private Fields
        /// Handler that was passed in, messages will be forwarded to this handler
        private IEventForEditorHandler _handler;

        /// Keeps track of subscription status
        private bool _subscribed = false;

        /// Which queue to listen on
        private EventQueue _queue;

        #endregion

        #region ISourceDataLifetimeObserver Members

        /// <summary>
        /// Called when the CFX or CFD Post source data is ending
        /// </summary>
        public void OnEnding()
        {
            // Ending source data drops the subscription so the handler stops receiving events
            // after its data is gone.
            Unsubscribe();
        }

        #endregion
    }
}
