using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.UserObject;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// A user load that carries an MPC command: keyword text the user writes for the multi-point
    /// constraints, told apart from the other user loads by its type.
    /// </summary>
    public class MpcCmd : UserLoad
    {
        public MpcCmd(SimLoad load) : base(load)
        {
        }
    }
}
