/*
 * Supplies the choices for an airbag property on a user load: getOptions builds a new two-item
 * list on each call, with the active identifier first and the inactive one second, and the
 * constructor hands its arguments straight to the base class.
 */
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using static global::LSDynaSolverExtension.LSDynaSolverExtension;

namespace LSDynaSolverExtension
{
    public class AirbagDynRelaxController : SelectPropertyControllerBase
    {

        public AirbagDynRelaxController(IMechanicalExtAPI api,
                                IUserLoad entity
                            , ISimProperty property)
                : base(api, entity, property)
        {
        }

        public override IEnumerable<string> getOptions()
        {
            return new List<string> { ID_Active, ID_Inactive };
        }
    }
}
