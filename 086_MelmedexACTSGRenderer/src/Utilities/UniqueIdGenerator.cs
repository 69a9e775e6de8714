namespace Melmedex.ACT.SGRenderer.Utilities
{
    /// <summary>
    /// Hands out ids, 1, 2, 3, ..., one a call.
    /// </summary>
    public class UniqueIdGenerator
    {
        private int _lastId;

        public int MakeNewId()
        {
            return ++_lastId;
        }
    }
}
