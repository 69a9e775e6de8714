// Stand-in of the host GUI toolkit's application object (see README): its own assembly, so that the name
// Application of Melmedex.UI.Toolkit is seen only by the parts that start the toolkit (076).
using System;
using System.Collections.Concurrent;

namespace Melmedex.UI.Toolkit
{
    /// <summary>The toolkit's application: Run processes the actions posted to the UI thread until Quit.</summary>
    public static partial class Application
    {
        private static BlockingCollection<Action> queue = new BlockingCollection<Action>();

        public static bool IsInitialized { get; private set; }

        public static void Initialize()
        {
            if (queue.IsAddingCompleted)
                queue = new BlockingCollection<Action>();
            IsInitialized = true;
        }

        /// <summary>Runs an action on the thread in Run (on the caller's when no loop runs).</summary>
        public static void Post(Action action)
        {
            if (!IsInitialized || queue.IsAddingCompleted)
                action();
            else
                queue.Add(action);
        }

        public static void Run()
        {
            foreach (Action action in queue.GetConsumingEnumerable())
                action();
        }

        public static void Quit()
        {
            queue.CompleteAdding();
        }
    }
}
