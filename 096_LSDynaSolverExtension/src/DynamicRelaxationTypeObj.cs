/*
 * Checks the dynamic relaxation type against the analysis linked to the current one and adjusts a
 * dependent control. isvalid builds a SimulationDataAccess for the entity's analysis, asks it for
 * the linked analysis and rejects types the linked solver cannot support, logging through a shared
 * helper. onvalidate uses the same lookup to lock or unlock the time step scale factor nested
 * under explicit controls and convergence scope. Both methods reach the analysis through an
 * IMechanicalUserObject cast of the entity.
 */
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Mechanical;
using MechanicalTools;

namespace LSDynaSolverExtension
{
    public class DynamicRelaxationTypeObj
    {
        protected readonly IMechanicalExtAPI ExtApi;
        protected readonly IUserLoad Entity;
        private ISimProperty _property;
        /// <summary>
        /// Logs an error through the mechanical application reached from the entity's extension; a
        /// failed cast at any step skips logging without an error.
        /// </summary>
        protected static void WriteMechanicalErrorMessage(IMechanicalUserObject entity, string msg)
        {
            Melmedex.ACT.Core.Extension extension = entity.Extension as Melmedex.ACT.Core.Extension;
            if (extension != null)
            {
                MechanicalExtensionAPI extensionApi = extension.ExtensionAPI as MechanicalExtensionAPI;
                if (extensionApi != null)
                {
                    MechanicalApplication mechApp = extensionApi.Application as MechanicalApplication;
                    if (mechApp != null) mechApp.LogError(msg);
                }
            }
        }

        public DynamicRelaxationTypeObj(IMechanicalExtAPI api, IUserLoad entity, ISimProperty property)
        {
            ExtApi = api;
            Entity = entity;
            _property = property;
        }

        /// <summary>
        /// Outcomes by case: with a linked "MELMEDEX" solver, explicit or implicit fails. With any
        /// other linked solver or none, explicit after Melmedex fails. Every other pairing returns
        /// true.
        /// </summary>
        public bool isvalid(IUserObject entity, ISimProperty prop)
        {
            // A new SimulationDataAccess is made on each call, so the linked analysis is looked up
            // fresh every time.
            SimulationDataAccess SDA = new SimulationDataAccess(ExtApi, (entity as IMechanicalUserObject).Analysis);
            IAnalysis LinkedAnalysis = SDA.GetLinkedAnalysis();
            // With no linked analysis, or a linked non-"MELMEDEX" solver, explicit after Melmedex is
            // refused because it needs an Melmedex solution.
            if (LinkedAnalysis != null)
            {

                // With an Melmedex linked analysis only explicit after Melmedex is allowed; plain
                // explicit or implicit is refused.
                if (LinkedAnalysis.SolverName == "MELMEDEX")
                {
                    if (prop.ValueString == LSDynaSolverExtension.ID_Explicit || prop.ValueString == LSDynaSolverExtension.ID_Implicit)
                    {
                        string msg = LSDynaSolverExtension.ID_BadRelaxtionTypePrestresswithMELMEDEX;
                        // The method returns false right after logging, so each check writes at
                        // most one message.
                        WriteMechanicalErrorMessage(entity as IMechanicalUserObject, msg);
                        return false;
                    }
                    
                }
                else if (prop.ValueString == LSDynaSolverExtension.ID_Explicit_After_Melmedex)
                {
                    string msg = LSDynaSolverExtension.ID_RelaxationTypeNeedsMELMEDEXSolution;
                    WriteMechanicalErrorMessage(entity as IMechanicalUserObject, msg);
                    return false;
                }

            }
            else
            {
                if (prop.ValueString == LSDynaSolverExtension.ID_Explicit_After_Melmedex)
                {
                    string msg = LSDynaSolverExtension.ID_RelaxationTypeNeedsMELMEDEXSolution;
                    WriteMechanicalErrorMessage(entity as IMechanicalUserObject, msg);
                    return false;
                }
            }

            

            return true;
        }

        public void onvalidate(IUserObject entity, ISimProperty prop)
        {
            SimulationDataAccess SDA = new SimulationDataAccess(ExtApi, (entity as IMechanicalUserObject).Analysis);
            IAnalysis LinkedAnalysis = SDA.GetLinkedAnalysis();
            // An analysis counts as linked only when it exists and its solver name is exactly
            // "MELMEDEX"; the comparison is case sensitive.
            bool melmedexLinked = LinkedAnalysis != null && LinkedAnalysis.SolverName == "MELMEDEX";
            // prop is expected to be the relaxation type group itself; if it is not a group,
            // nothing is changed.
            ISimPropertyGroup mainpropertyGroup = prop as ISimPropertyGroup;

            if (mainpropertyGroup != null)
            {
                // The scale factor is reached by name through "Explicit Controls" and then
                // "Convergence Scope"; a missing or non-group level ends the walk without changes.
                ISimProperty explicitPropertiesProperty = mainpropertyGroup.Properties.GetByName("Explicit Controls");
                ISimPropertyGroup explicitPropertiesPropertyGroup = explicitPropertiesProperty as ISimPropertyGroup;
                if (explicitPropertiesPropertyGroup != null)
                {
                    ISimProperty convergenceScopeProperty = explicitPropertiesPropertyGroup.Properties.GetByName("Convergence Scope");
                    ISimPropertyGroup convergenceScopePropertyGroup = convergenceScopeProperty as ISimPropertyGroup;
                    if (convergenceScopePropertyGroup != null)
                    {
                        ISimProperty timeStepScaleFactorProperty = convergenceScopePropertyGroup.Properties.GetByName("Time Step Scale Factor");
                        // The scale factor is locked for explicit after Melmedex while an
                        // Melmedex analysis is linked, and unlocked in every other case.
                        if (melmedexLinked && prop.ValueString == LSDynaSolverExtension.ID_Explicit_After_Melmedex)
                        {
                            timeStepScaleFactorProperty.ReadOnly = true;
                        }
                        else
                        {
                            timeStepScaleFactorProperty.ReadOnly = false;
                        }
                    }
                }
                                        
            }

            
        }
    }
}
