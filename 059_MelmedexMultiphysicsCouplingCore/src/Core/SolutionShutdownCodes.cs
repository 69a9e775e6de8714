namespace Melmedex.MultiphysicsCoupling.Core.Core
{
    /// <summary>
    /// How a coupled run ended, as the solution's ShutdownCode holds it (-1 while none is known):
    /// 1 and 2 are the failed runs.
    /// </summary>
    internal enum SolutionShutdownCodes
    {
        Completed = 0,
        UserAbort = 1,
        InternalError = 2
    }
}
