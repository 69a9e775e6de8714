/*
 * Step commands: step into, step over, step out, or continue.
 */
namespace Melmedex.ACT.Debugger
{
    public enum StepMode
    {
        StepInto = 0,
        StepOver = 1,
        StepOut = 2,
        Continue = 3
    }
}
