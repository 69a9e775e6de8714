/*
 * Maps each entry one-to-one onto lspost.Library and keeps the native pointer types inside this
 * assembly. It serves two paths. In the d3plot path, ReaderOpen gives a Reader*, ReaderReadStates
 * turns it into a DataCenter*, and state queries run on that. In the binout path, every call takes
 * a BinoutReader*.
 */
using lspost.data;
using lspost.reader;

namespace ACTLSDynaReader
{
    /// <summary>
    /// Entry points of the native lspost reader library.
    /// </summary>
    internal static unsafe class NativeMethods
    {
        internal static Reader* ReaderOpen(string directory) => lspost.Library.ReaderOpen(directory);
        internal static DataCenter* ReaderReadStates(Reader* reader) => lspost.Library.ReaderReadStates(reader);
        internal static void ReaderDestroy(Reader* reader) => lspost.Library.ReaderDestroy(reader);
        internal static void DataCenterDestroy(DataCenter* dc) => lspost.Library.DataCenterDestroy(dc);
        /// <summary>
        /// State indices run from 0 to this count minus one; TimeSteps reads each state's time in
        /// that order.
        /// </summary>
        internal static int DataCenterStateCount(DataCenter* dc) => lspost.Library.DataCenterStateCount(dc);
        internal static double DataCenterStateTime(DataCenter* dc, int state) => lspost.Library.DataCenterStateTime(dc, state);
        /// <summary>
        /// Fills the caller's buffer and returns how many values it wrote; GetValues copies only
        /// that many entries out of the buffer.
        /// </summary>
        internal static int DataCenterGetValues(DataCenter* dc, int state, string resultName, int id, double[] buffer) => lspost.Library.DataCenterGetValues(dc, state, resultName, id, buffer);
        /// <summary>
        /// DynaReaderWrapperClass calls this on a pointer only after DataCenterDestroy or
        /// ReaderDestroy has run on it.
        /// </summary>
        internal static void Delete(void* p) => lspost.Library.Delete(p);

        /// <summary>
        /// BinoutSetId has three overloads: a uint id with a master flag, a uint id alone, and a
        /// string id.
        /// </summary>
        internal static bool BinoutSetId(BinoutReader* reader, uint id, bool master) => lspost.Library.BinoutSetId(reader, id, master);
        internal static bool BinoutSetId(BinoutReader* reader, uint id) => lspost.Library.BinoutSetId(reader, id);
        internal static bool BinoutSetId(BinoutReader* reader, string id) => lspost.Library.BinoutSetId(reader, id);
        internal static bool BinoutSetBranch(BinoutReader* reader, string branch) => lspost.Library.BinoutSetBranch(reader, branch);
        internal static bool BinoutSetComponent(BinoutReader* reader, string component) => lspost.Library.BinoutSetComponent(reader, component);
        internal static string[] BinoutGetBranch(BinoutReader* reader) => lspost.Library.BinoutGetBranch(reader);
        internal static string[] BinoutGetComponent(BinoutReader* reader) => lspost.Library.BinoutGetComponent(reader);
        internal static uint[] BinoutGetId(BinoutReader* reader) => lspost.Library.BinoutGetId(reader);
        internal static double[] BinoutGetX(BinoutReader* reader) => lspost.Library.BinoutGetX(reader);
        internal static double[] BinoutGetY(BinoutReader* reader) => lspost.Library.BinoutGetY(reader);
        internal static void BinoutClose(BinoutReader* reader) => lspost.Library.BinoutClose(reader);
        internal static void BinoutDestroy(BinoutReader* reader) => lspost.Library.BinoutDestroy(reader);
    }
}
