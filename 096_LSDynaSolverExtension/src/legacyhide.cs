/*
 * Visibility controller whose check always reports hidden, whatever the entity or property; its
 * constructor keeps none of its arguments.
 */
using Melmedex.Utilities;
using Melmedex.ACT.Interfaces;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;

namespace LSDynaSolverExtension
{
    public class 
    LegacyHideController
    {

      public LegacyHideController (IMechanicalExtAPI api, IUserSolver entity, ISimProperty property)
      {
      }
      
      public bool isvisible(IUserObject entity, ISimProperty property)
      {
          return false;
      }

    }
}
