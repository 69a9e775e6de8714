/*
 * Makes six ICESetupData properties read-only when that entity's own KeyGridSytemType state value
 * is 2, and writeable otherwise. Unlike the ICEData evaluator, it reads the type from the entity
 * state rather than by query. The state is therefore initialized before it is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ICEngine.GUI
{
  class ICESetupApplicabilityEvaluator : IApplicabilityEvaluator
  {
    public void UpdateApplicability(IApplicabilityEvaluatorSandbox sandbox, IQueryContext context)
    {
      foreach (var dataReference in sandbox.GetEntities())
      {
        if (dataReference.Type == "ICESetupData")
        {
          var baseSpec = ApplicabilityEvalutatorHelper.GetBaseApplicableEntitySpec(sandbox, dataReference, context);
          if (!sandbox.HasEntityState(dataReference))
            sandbox.InitializeEntityState(dataReference, context);
          var state = sandbox.GetEntityState(dataReference);
          DiableSpecForSlave(state, baseSpec);
          sandbox.SetEntitySpec(dataReference, baseSpec);
        }
      }

    }

    public static void DiableSpecForSlave(IDictionary<string, object> entityState, DataEntitySpec dataspeceICE)
    {
      SpecAccess access = SpecAccess.Writeable;
      // The stored value must be a boxed int for this unboxing cast to succeed. A missing key
      // throws KeyNotFoundException.
      if((int)entityState["KeyGridSytemType"]==2)
        access = SpecAccess.ReadOnly;

      ModifySpecProperties(dataspeceICE, "SolverSettingEditor", access);
      ModifySpecProperties(dataspeceICE, "ICKeyGridOption", access);
      ModifySpecProperties(dataspeceICE, "UserBCProfileFile", access);
      ModifySpecProperties(dataspeceICE, "UserSettingsFilePath", access);
      ModifySpecProperties(dataspeceICE, "PreIterationJournal", access);
      ModifySpecProperties(dataspeceICE, "PostIterationJournal", access);
    }

   
     
    /// <summary>
    /// Only the access changes here. Parameterization settings are left untouched, and names the
    /// spec does not have are ignored.
    /// </summary>
    private static void ModifySpecProperties(DataEntitySpec dataEntitySpec, string property, SpecAccess iAccess)
    {
      string[] strList = dataEntitySpec.GetMemberNames();
      if (!strList.Contains(property))
        return;

      DataSpec speReadOnly = dataEntitySpec.GetMember(property);

      speReadOnly.Access = iAccess;
    }    

  }
}
