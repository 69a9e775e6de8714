/*
 * Empty abstract base deriving from DatabaseEntity that groups the control keyword classes under
 * one type and adds no members.
 */
using Melmedex.ACT.Automation;
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Common;
using Melmedex.ACT.Core;

namespace LSDynaSolverExtension.FEM
{
    public abstract class FemControl : DatabaseEntity
    {
    }
}
