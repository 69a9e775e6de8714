/*
 * Sets how editable the ICEData entity's engine and simulation properties are, based on the key
 * grid system type of the system that owns the entity. For each ICEData entity, the evaluator
 * walks from the entity's container to its system, then to that system's ICE Solver Setup
 * container. It reads KeyGridSytemType from the first ICESetupData found there, applies the
 * resulting access to the base applicable spec, and sets that spec back on the sandbox. Type 2
 * makes the listed properties read-only; any other value leaves them writeable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.View;

using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ICEngine.GUI
{
  class ICEDataApplicabilityEvaluator : IApplicabilityEvaluator
  {    
     //Invoked by the framework to update the applicability of the sandbox entities,
     //based on the rule.
     //Arguments
     // sandbox - IApplicabilityEvaluatorSandbox object. Used to set and
     //          update the spec and state of the entities.
     // context - Context under which this invocation is under.       
    public void UpdateApplicability(IApplicabilityEvaluatorSandbox sandbox, IQueryContext context)
    {
      int iSystemtype = 0;
      // The system is found from the container of each ICEData entity in the sandbox.
      foreach(var dataReference in sandbox.GetEntities())
      {
        if(dataReference.Type == "ICEData")
        {
          DataContainerReference containerref = dataReference.Container;
          DataReference compref = Addin.GetSystemReferenceFromContainerReference(context, containerref);
          // The setup container must hold at least one ICESetupData, because index 0 below throws
          // if it holds none.
          DataContainerReference conref = GetContainerForSystemComponentQuery.InvokeAndWait(compref, "ICE Solver Setup");

          DataReference solversetupref;
          // The read lock covers only the lookup of the setup entity. The property read after it
          // goes through a query.
          using (context.ContainerReadLock(conref))
          {
            solversetupref = context.Project.GetDataReferencesByType(conref, "ICESetupData")[0];
          }
          // The type is read for the system that owns this ICEData entity.
          iSystemtype = (int)GetEntityPropertyQuery.InvokeAndWait(context, solversetupref, "KeyGridSytemType");
          var baseSpec =ApplicabilityEvalutatorHelper.GetBaseApplicableEntitySpec(sandbox, dataReference, context);
          // State is initialized on the first visit so that GetEntityState finds an entry.
          if (!sandbox.HasEntityState(dataReference))
            sandbox.InitializeEntityState(dataReference, context);
          var state = sandbox.GetEntityState(dataReference);
          DiableSpecForSlave(iSystemtype, state, baseSpec);
          sandbox.SetEntitySpec(dataReference, baseSpec);
        }
      }

    }

    /// <summary>
    /// Applies the same access to each of the fifteen listed names. ModifySpecProperties skips any
    /// name the spec does not have.
    /// </summary>
    public static void DiableSpecForSlave(int iSystemtype,IDictionary<string, object> entityState, DataEntitySpec dataspeceICE)
    {

      SpecAccess access = SpecAccess.Writeable;
      if (iSystemtype == 2)
        access = SpecAccess.ReadOnly;

      string[] prop = new string[] {"CRLength",
        "StorkeLength",
        "CrankRadius",
        "PistonOffset",
        "EngineSpeed",
        "ICOffsetType",
        "MinLift",
        "LiftCurvePath",
        "IVC",
        "EVO",
        "ICSimulationType",
        "SetSolverProp",
        "ICSolver",
        "ICCombustionSimulationType",
        "ICIVCandEVOOption"
        };      
      for (int i = 0; i < prop.Length; i++)
        ModifySpecProperties(dataspeceICE, prop[i], access);
      
    }
     
    private static void ModifySpecProperties(DataEntitySpec dataEntitySpec, string property, SpecAccess iAccess)
    {
      string[] strList = dataEntitySpec.GetMemberNames();
      if (!strList.Contains(property))
        return;

      // These five values also lose parameterization when read-only, and regain it with design
      // usage when writeable. All other properties change only their access.
      string[] listCombustion = new string[] { "CRLength", "StorkeLength", "CrankRadius", "PistonOffset", "MinLift" };
      DataSpec speReadOnly = dataEntitySpec.GetMember(property);
      
      speReadOnly.Access = iAccess;
      if (!listCombustion.Contains(property))
        return;

      if (iAccess == SpecAccess.ReadOnly)
        speReadOnly.IsParameterizable = false;
      else
      {
        speReadOnly.IsParameterizable = true;
        speReadOnly.Usage = SpecUsage.Design;
      }
    }    

  }
}
