using System;
using System.Collections.Generic;
using Melmedex.Core.Events;
using Melmedex.Core.DataModel;

namespace Melmedex.CFX.Foundation.Events
{
    /// <summary>
    /// Event observer for MELMEDEX File Management events.  Forwards core events to a given file management handler.
    /// </summary>
    public class FileManagementEventsObserver : IEventObserver, ISourceDataLifetimeObserver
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
            /// Observe and process events through the UI Queue.  Should be used for CFX and Post
            /// GUI Mode specific processing.
            /// </summary>
            UI
        };

        /// <summary>
        /// Constructor forwards core events to a IFileManagementEventsHandler.
        /// </summary>
        /// <param name="handler">Handler that implements the IFileManagementEventsHandler interface to handle the specific events.</param>
        /// <param name="filter">Event filter.</param>
        /// <param name="queue">Which event queue to receive in.</param>
        public FileManagementEventsObserver(IFileManagementEventsHandler handler, IEventFilter filter, EventQueue queue)
        {
            if (handler == null)
            {
                throw new System.ApplicationException("Must specify a valid handler object.");
            }
            // The handler is stored before the filter check, but a null filter still throws, so no
            // partly built observer escapes the constructor.
            _handler = handler;

            if (filter == null)
            {
                throw new System.ApplicationException("Must specify a valid filter object.");
            }

            // A Core subscription is made unconditionally, while a UI subscription is made only
            // when the UI is running interactively and its event manager exists; otherwise
            // _subscribed stays false and no events arrive.
            if (queue == EventQueue.Core)
            {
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
            // The queue is recorded even when the UI subscription was skipped; Unsubscribe relies
            // on _subscribed to decide whether to act.
            _queue = queue;
        }

        /// <summary>
        /// Unsubscribes from events.
        /// </summary>
        public void Unsubscribe()
        {
            // Unsubscribe is idempotent: once _subscribed is false, repeated calls, including the
            // one from OnEnding, do nothing.
            if (_subscribed)
            {
                if (_queue == EventQueue.Core)
                {
                    // The framework event manager may be gone at shutdown, so it is checked before
                    // unsubscribing.
                    if (Core.Events.EventManager.FrameworkInstance != null)
                    {
                        Core.Events.EventManager.FrameworkInstance.Unsubscribe(this);
                    }
                }
                else
                {
                    //has to be UI, may have an issue but just unsubscribe to the UI Queue
                    if (UI.UIManager.IsRunningInteractively && UI.UIManager.Instance.EventManager != null)
                    {
                        UI.UIManager.Instance.EventManager.Unsubscribe(this);
                    }
                }
            }
            // The flag is cleared even when no manager was available to unsubscribe from.
            _subscribed = false;
        }

        /// <summary>
        /// Handles events coming in from the Framework
        /// </summary>
        /// <param name="eventInfo">The Melmedex event that is to be handled</param>
        public void Receive(IEvent eventInfo)
        {
            // Events are forwarded unchanged; filtering happens only through the filter given at
            // subscription.
            _handler.HandleEvent(eventInfo);
        }

        #region Private Fields
        /// Handler that was passed in, messages will be forwarded to this handler
        private IFileManagementEventsHandler _handler;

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
            // Ending source data drops the subscription so the handler gets no events for data
            // that no longer exists.
            Unsubscribe();
        }

        #endregion
    }
}
