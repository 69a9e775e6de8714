/*
 * Keeps the solver's end time and the analysis settings in step through an attribute named endtime
 * on the user object. On each validation the property's text is parsed as a double, written to the
 * analysis settings and saved in that attribute. On initialization the saved attribute is read
 * back, parsed and passed to the resume call, so oninit restores the last value that parsed
 * successfully.
 */
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.UserObject;
using MechanicalTools;
using System;
using Melmedex.ACT.Interfaces.Mechanical;

using Melmedex.ACT.Interfaces.UserObject;


namespace LSDynaSolverExtension
{
    public class SolverEndTimeController
    {
        private readonly IMechanicalExtAPI _api;
        private readonly IUserSolver _solver;
        private readonly ISimProperty _property;
        private const string _endtime = "endtime";

        public SolverEndTimeController(IMechanicalExtAPI api, IUserSolver solver, ISimProperty property)
        {
            _api = api;
            _solver = solver;
            _property = property;
        }

        public void oninit(IUserObject entity, ISimProperty property)
        {
            ResumeEndTime(entity as IMechanicalUserObject, property, _api);
        }

        public void onvalidate(IUserObject entity, ISimProperty prop)
        {
            SetEndTime(entity as IMechanicalUserSolver, prop, _api);
        }

        private static void ResumeEndTime(IMechanicalUserObject entity, ISimProperty property, IMechanicalExtAPI main)
        {
            var simAccess = new SimulationDataAccess(main, entity.Analysis);
            var solveObj = entity as UserEntity;
            if (solveObj != null)
            {
                // A missing attribute, an entity that is not a UserEntity, or text that fails to
                // parse all leave the analysis settings untouched.
                var attVal = solveObj.GetAttributeValue(_endtime);
                if (attVal != null)
                {
                    string endtime = attVal.ToString();
                    double setEndTime;
                    var convSuccess = Double.TryParse(endtime, out setEndTime);
                    if (convSuccess)
                    {
                        var target = setEndTime;
                        simAccess.ResumeAnalysisSettingsAddinEndTime(target);
                    }
                }
            }
        }

        private static void SetEndTime(IMechanicalUserSolver solver, ISimProperty property, IMechanicalExtAPI main)
        {
            var endTimeProp = property;
            if (endTimeProp != null)
            {
                var simAccess = new SimulationDataAccess(main, ((IMechanicalUserObject)solver).Analysis);
                var strVal = endTimeProp.ValueString;
                double dblVal;
                // Double.TryParse uses the current culture. Text that does not parse is ignored,
                // so neither the analysis end time nor the stored attribute changes.
                var convSuccess = Double.TryParse(strVal, out dblVal);
                if (convSuccess)
                {
                    simAccess.SetEndTime(dblVal);
                    var target = dblVal;
                    var solveObj = solver as UserSolver;
                    if (solveObj != null)
                    {
                        // The attribute is written only when the solver is a UserSolver. Other
                        // solver objects update the analysis but leave nothing for oninit to
                        // resume.
                        solveObj.SetAttributeValue(_endtime, target);
                    }
                }
            }
        }
    }
}
