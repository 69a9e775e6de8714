/*
 * Trace event kinds: call, line, return and exception.
 */
namespace Melmedex.ACT.Debugger
{
    public enum TraceStatus
    {
        Call = 0,
        Line = 1,
        Return = 2,
        Exception = 3
    }
}
