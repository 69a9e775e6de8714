// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Core.Events;

namespace Melmedex.Core.Framework
{
    public partial class Session
    {
        private readonly FrameworkEvents frameworkEvents = new FrameworkEvents();
        private readonly EventManager eventManager = new EventManager();
        private readonly Dictionary<Type, object> owned = new Dictionary<Type, object>();

        /// <summary>The framework's project and session events of this session.</summary>
        public FrameworkEvents FrameworkEvents { get { return frameworkEvents; } }

        /// <summary>The framework's event manager of this session.</summary>
        public EventManager EventManager { get { return eventManager; } }

        /// <summary>
        /// The session's one object of a type, made at its first use (the schematic's and design points' event sources, the
        /// window's workspace, the GUI's event manager): a new session (a new host) starts with new ones, without the
        /// listeners of the last.
        /// </summary>
        internal T Own<T>() where T : new()
        {
            lock (owned)
            {
                object own;
                if (!owned.TryGetValue(typeof(T), out own)) owned[typeof(T)] = own = new T();
                return (T)own;
            }
        }
    }
}
