#region Using Directives
// ReSharper disable InconsistentNaming
// ReSharper disable UnusedMember.Global
// ReSharper disable MemberCanBePrivate.Global
// ReSharper disable ParameterHidesMember
// ReSharper disable AccessToStaticMemberViaDerivedType
// ReSharper disable EmptyNamespace
// ReSharper disable UnusedParameter.Local
// ReSharper disable RedundantArgumentName
#endregion // Using Directives
namespace LSDynaSolverExtension.FEM
{
    /// <summary>
    /// Empty common base for the control keyword cards. It holds no state and exists only so the
    /// controls share one type.
    /// </summary>
    public class FemControl
    {
        #region Constructors and Destructors (1)

        public FemControl()  { }

        #endregion
    }
}
