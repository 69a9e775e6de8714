namespace Melmedex.DesignXplorer.OptimizationEngine
{
    /// <summary>The engine's optimization objects (goals, ...) found by their persistent id through the object manager.</summary>
    public sealed class Design
    {
        private static readonly Design instance = new Design();

        private Design() { }

        public static Design Instance { get { return instance; } }

        /// <summary>The object of the id, where it has that interface; null otherwise.</summary>
        public T GetObject<T>(string id) where T : class
        {
            return new ObjectManager.ObjectMgr().GetObject(id) as T;
        }
    }
}
