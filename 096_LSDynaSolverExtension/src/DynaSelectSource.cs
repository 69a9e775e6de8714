/*
 * Checks that the unit system found by parsing the solver keyfile in the solution directory
 * matches the Unit System chosen in the solver's Solver Controls. It does this by overriding a
 * base selection-source check. The keyfile code is read first, then the solver is reached through
 * the entity's analysis. Only one of six fixed label/code pairs counts as consistent; every other
 * outcome writes the inconsistent-unit-system message and returns false.
 */
using System;
using Melmedex.Utilities;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces;

namespace LSDynaSolverExtension
{

        public class 
        DynaSelectSource : SelectSource
        {

            public DynaSelectSource(IMechanicalExtAPI api, IUserObject entity, ISimProperty prop)
            : base(api, entity, prop)
            {
            }

            protected override bool HasConsistentUnitSystem()
            {
                // get the current solver unit system parsing the keyfile
                String curUnitSystem=AsciiExtensionClass.GetSolverUnits(GetSolutionDirectoryName());

                // get the unit system set in the solver controls
                IMechanicalUserObject obj = _entity as IMechanicalUserObject;
                // An entity that is not a mechanical user object skips the comparison and falls
                // through to the error path.
                if (obj != null)
                {
                    // Get the current solver
                    IAnalysis analysis = obj.Analysis;
                    IUserSolver sol = analysis.Solver;

                    // check the consistency of the unit system
                    ISimPropertyGroup SlvCntrl_Grp = ((IUserObject)sol).Properties.GetByName("Solver Controls")
                                                    as ISimPropertyGroup;
                    // Without a Solver Controls group there is nothing to compare, so this also
                    // ends in the error.
                    if (SlvCntrl_Grp != null)
                    {
                        ISimProperty solverunitSystem = SlvCntrl_Grp.Properties.GetByName("Unit System");
                        String CurrUnit = solverunitSystem.ValueString;

                        // Both strings must form one exact, case-sensitive pair: "nmm" with
                        // "DS_SOLV_NMM" passes, while "nmm" with "DS_SOLV_MKS" or "NMM" with
                        // "DS_SOLV_NMM" fails.
                        if ((CurrUnit == "Bft" && curUnitSystem == "DS_SOLV_BFT") ||
                        (CurrUnit == "cgs" && curUnitSystem == "DS_SOLV_CGS") ||
                        (CurrUnit == "nmm" && curUnitSystem == "DS_SOLV_NMM") ||
                        (CurrUnit == "Bin" && curUnitSystem == "DS_SOLV_BIN") ||
                        (CurrUnit == "mks" && curUnitSystem == "DS_SOLV_MKS") ||
                        (CurrUnit == "µmks" && curUnitSystem == "DS_SOLV_UMKS")   )
                            return true;
                    }
                }
                WriteErrorMessage(LSDynaSolverExtension.ID_Inconsistent_UnitSystem);
                return false;
            }
        }
}
