/*
 * Lets a load pick an initial condition analysis from the project's analyses. onactivate lists the
 * analyses once each, merging any that AnalysisComparer treats as equal, and shows each under its
 * decorated name. onvalidate turns the chosen name back into an id and hands it to
 * SimulationDataAccess as the initial condition analysis of the entity's analysis.
 */
using System.Collections.Generic;

using Melmedex.ACT.Core;
using Melmedex.ACT.Interfaces;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Mechanical;

using MechanicalTools;


using Melmedex.ACT.Interfaces.Common;

using System.Collections;



namespace LSDynaSolverExtension
{
    public class InitialEnvironmentController : PropertyControllerObjBase
    {
        private readonly IMechanicalUserObject _entity;

        public InitialEnvironmentController(IMechanicalExtAPI api, IMechanicalUserLoad entity, ISimProperty prop)
            : base(api, entity, prop)
        {
            _entity = entity;
        }

        public override void onactivate(IUserObject entity, ISimProperty prop)
        {
            // Clearing first keeps repeated activation from stacking duplicate options.
            prop.ClearOptions();

            IList<IAnalysis> analysislist = ExtApi.DataModel.AnalysisList;

            // The set decides duplicates with AnalysisComparer rather than by object identity.
            HashSet<IAnalysis> hs = new HashSet<IAnalysis>(new AnalysisComparer());
            foreach (IAnalysis analysis in analysislist)
            {
                hs.Add(analysis);
            }

            foreach (IAnalysis analysis in hs)
            {
                string loadName = DecorateName(analysis);
                prop.AddOption(loadName);
            }
        }

        public override void onvalidate(IUserObject entity, ISimProperty prop)
        {

            SimulationDataAccess SDA = new SimulationDataAccess(ExtApi, (entity as IMechanicalUserObject).Analysis);
            // The id is parsed from the option text, so the stored value must be a name built by
            // DecorateName.
            int analysisId = GetIdFromDecoratedName(prop.ValueString);
            SDA.SetInitialConditionAnalysis(analysisId);
            
        }
    }
}
