/*
 * Places where a solve can run; Local, LocalMachine, kLocalSolution and Client all equal
 * SolveOnLocalMachine (0), so parsing any of these names gives the same value.
 */
namespace MechanicalTools
{
    public enum SolveProcessSiteType
    {
        SolveOnLocalMachine,
        SolveOnLsfCluster,
        SolveOnUnixServer,
        SolveOnCe,
        SolveOnRsm,
        Local = SolveOnLocalMachine,
        LocalMachine = SolveOnLocalMachine,
        kLocalSolution = SolveOnLocalMachine,
        Client = SolveOnLocalMachine,
    }
}
