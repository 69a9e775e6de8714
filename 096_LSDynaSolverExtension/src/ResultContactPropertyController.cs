/*
 * Fills the Contact property of a contact result with the decorated names of the analysis's active
 * contact regions, rebuilding the list on each activation.
 */
namespace LSDynaSolverExtension
{
    using System.Linq;

    using Melmedex.ACT.Interfaces.Mechanical;
    using Melmedex.ACT.Interfaces.Geometry;
    using Melmedex.ACT.Interfaces.UserObject;
    using Melmedex.ACT.Interfaces.Analysis;

    using Melmedex.ACT.Interfaces.Post;
    using MechanicalTools;

    public class ResultContactPropertyController : PropertyControllerObjBase
    {
        /// <summary>
        /// Null for a non-mechanical result, which leaves the option list empty.
        /// </summary>
        readonly SimulationDataAccess _access;

        public ResultContactPropertyController(IMechanicalExtAPI api, IUserResult result, ISimProperty property)
            : base(api, result, property)
        {
            var mresult = result as IMechanicalUserResult;
            if (mresult != null)
            {
                _access = new SimulationDataAccess(ExtApi, mresult.Analysis);
            }
        }

        public override void onactivate(IUserObject entity, ISimProperty loadProperty)
        {
            // Old options are cleared first so that regions no longer active drop out of the list.
            loadProperty.ClearOptions();
            if (_access != null)
            {
                var regions = _access.ContactRegions.ToList();
                foreach (var ir in regions)
                {
                    if (ir.Active())
                    {
                        var name = DecorateName(ir);
                        loadProperty.AddOption(name);
                    }
                }
            }
        }

        /// <summary>
        /// The value is one of the contact regions offered by onactivate: nothing to check.
        /// </summary>
        public override void onvalidate(IUserObject entity, ISimProperty prop)
        {
        }
    }
}
