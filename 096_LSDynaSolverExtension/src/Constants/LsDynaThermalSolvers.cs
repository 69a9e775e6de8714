/*
 * Lists ten thermal solver options with explicit values in two runs, 1 to 5 and 12 to 16; values 6
 * to 11 name no member, so casting them gives an unnamed enum value.
 */
namespace LSDynaSolverExtension.Constants
{
    using System.ComponentModel;

    /// <summary>
    /// Overall LS DYNA thermal solvers.
    /// </summary>
    public enum LsDynaThermalSolvers
    {

        [Description("Symmetric Direct solver")] SymmetricSolver = 1,

        [Description("Nonsymmetric Direct Solver")] NonSymmetricSolver = 2,

        [Description("Diagonal Scaled Conjugate Gradient Iterative")] DiagonalScaledGradientIterative = 3,

        [Description("Incomplete Choleski Conjugate Gradient Iterative")] IncompleteCholeski = 4,

        [Description("Nonsymmetric Diagonal Scaled bi-Conjugate Gradient")] NonSymmetricDiagonalScaledGradientIterative =
            5,

        /// <summary>
        /// The numbering jumps from 5 to 12 here; give any new member an explicit value so existing
        /// numbers do not shift.
        /// </summary>
        [Description("Diagonal Scaling Conjugate Gradient Iterative")] DiagonalScalingGradientIterative = 12,

        [Description("Symmetric Gauss-Siedel Conjugate Gradient Iterative")] SymmetricGaussSiedel = 13,

        [Description("SSOR Conjugate Gradient Iterative")] SsorGradientIterative = 14,

        [Description("ILDLT0 Conjugate Gradient Iterative")] Ildt0RadientIterative = 15,

        [Description("Modified ILDLT0 Conjugate Gradient Iterative")] ModifiedIldt0RadientIterative = 16

    }
}
