/*
 * Declares an empty abstract base deriving from DatabaseEntity, giving the database output keyword
 * classes one common type without adding members.
 */
using Melmedex.ACT.Automation;
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Common;
using Melmedex.ACT.Core;
using LSDynaSolverExtension.KeyWords;

namespace LSDynaSolverExtension.FEM
{
    public abstract class DatabaseItem : DatabaseEntity
    {
    }
}
