using System;

namespace Melmedex.ACT.Core.Callbacks
{
    /// <summary>
    /// A callback that several extensions may register for one event; Order tells in which turn
    /// it runs.
    /// </summary>
    public abstract class OrderableCallback<T> : Callback<T>, IOrderedCallback
    {
        protected OrderableCallback(Core.Application.ApplicationAPI application) : base(application) { }

        public int Order { get; set; }
    }
}
