using Melmedex.ACT.Core.Application;

namespace Melmedex.ACT.Core.Callbacks
{
    // Orderable callbacks that return nothing, written the way OrderableFuncCallback is (Callbacks.cs):
    // several extensions may register one for the same event, Order tells in which turn it runs.
    public class OrderableActionCallback : OrderableCallback<System.Action>
    {
        public OrderableActionCallback(ApplicationAPI application) : base(application) { }

        public void Invoke()
        {
            Invoke(new object[] { });
        }
    }

    public class OrderableActionCallback<T1> : OrderableCallback<System.Action<T1>>
    {
        public OrderableActionCallback(ApplicationAPI application) : base(application) { }

        public void Invoke(T1 arg1)
        {
            base.Invoke(new object[] { arg1 });
        }
    }

    public class OrderableActionCallback<T1, T2> : OrderableCallback<System.Action<T1, T2>>
    {
        public OrderableActionCallback(ApplicationAPI application) : base(application) { }

        public void Invoke(T1 arg1, T2 arg2)
        {
            Invoke(new object[] { arg1, arg2 });
        }
    }
}
