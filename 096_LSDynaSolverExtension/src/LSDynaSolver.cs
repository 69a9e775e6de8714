/*
 * Declares two plain value structs: an internal one of three long fields and a public one of eight
 * doubles, all zero by default.
 */
#region Using Directives


using LSDynaSolverExtension.Constants;
using LSDynaSolverExtension.FEM;
#endregion

namespace LSDynaSolverExtension
{
    internal struct ContactDefinition
    {
        public long Wbid;
        public long Cid;
        public long Pid;
    }

    public struct AleDefinition
    {
        public double Afac;
        public double Bfac;
        public double Cfac;
        public double Dfac;
        public double Efac;
        public double Start;
        public double End;
        public double Aafac;
    }
}
