// Stand-in of the generated wrapper of the native CFX session library (Melmedex.CFX.CFXCore.SWIG), which is not
// rebuilt: it holds the one call 012 makes, closing the session, which here only records that it is closed.
namespace Melmedex.CFX.CFXCore.SWIG
{
    public static class CFXLoadCall
    {
        /// <summary>Whether the session is open.</summary>
        public static bool SessionOpen { get; private set; }

        /// <summary>Closes the CFX session.</summary>
        public static void CFX_STOP()
        {
            SessionOpen = false;
        }
    }
}
