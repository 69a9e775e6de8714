namespace Melmedex.MultiphysicsCoupling.Core.Rules
{
    #region Using directives

    using System.Collections.Generic;

    using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;
    using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.Commands;

    #endregion Using directives

    /// <summary>
    /// Stateless helpers. The matching methods read the project through CurrentContext, so they
    /// need an active query context.
    /// </summary>
    public static class UtilitiesRules
    {
        #region Public static method(s)

        /// <summary>
        /// Perform variable matching between source & target regions.
        /// </summary>
        /// <param name="sourceRegionRef">Source region for variable matching.</param>
        /// <param name="targetRegionRef">Target region for variable matching.</param>
        /// <param name="sourceVariablesRefs">Returns matched source variables.</param>
        /// <param name="targetVariablesRefs">Returns matched target variables.</param>
        public static void MatchVariablesForRegions(DataReference sourceRegionRef, DataReference targetRegionRef, out DataReferenceSet sourceVariablesRefs, out DataReferenceSet targetVariablesRefs)
        {
            #region Disp and Force variables

            // These lists are for variables which all couple
            List<DataReference> sourceVariablesFinal = new List<DataReference>();
            List<DataReference> targetVariablesFinal = new List<DataReference>();

            // ============================
            // DISPLACEMENT
            // ============================
            // Grab list of variables of right categories for source & target
            List<DataReference> sourceVariablesDisp = DataTransferUtilities.GetVariablesByPhysicalType(sourceRegionRef, SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.Displacements], Queries.InputOutput.Output);
            // Source output variables are paired with target input variables, so data flows from
            // the source region into the target region.
            List<DataReference> targetVariablesDisp = DataTransferUtilities.GetVariablesByPhysicalType(targetRegionRef, SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.Displacements], Queries.InputOutput.Input);

            // Displacement is matched before force, so when both pair up, displacement sits at
            // index 0 of the final lists and force at index 1.
            MatchVars(sourceVariablesFinal, targetVariablesFinal, sourceVariablesDisp, targetVariablesDisp, "displacement");

            // ============================ 
            // FORCE
            // ============================
            // Grab list of variables of right categories for source & target
            List<DataReference> sourceVariablesForc = DataTransferUtilities.GetVariablesByPhysicalType(sourceRegionRef, SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.Force], Queries.InputOutput.Output);
            List<DataReference> targetVariablesForc = DataTransferUtilities.GetVariablesByPhysicalType(targetRegionRef, SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.Force], Queries.InputOutput.Input);

            MatchVars(sourceVariablesFinal, targetVariablesFinal, sourceVariablesForc, targetVariablesForc, "force");

            #endregion Disp and Force variables

            #region Thermals variables            

            // ============================
            // THERMALS
            // ============================

            // Grab list of variables of right categories for source HTC
            List<DataReference> sourceVariablesHTC = DataTransferUtilities.GetVariablesByPhysicalType(sourceRegionRef, SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.HeatTransferCoefficient], Queries.InputOutput.Output);
            // Grab list of variables of right categories for target HTC
            List<DataReference> targetVariablesHTC = DataTransferUtilities.GetVariablesByPhysicalType(targetRegionRef, SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.HeatTransferCoefficient], Queries.InputOutput.Input);
            // Grab list of variables of right categories for source Temp
            List<DataReference> sourceVariablesTemp = DataTransferUtilities.GetVariablesByPhysicalType(sourceRegionRef, SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.Temperature], Queries.InputOutput.Output);
            // Grab list of variables of right categories for target Temp
            List<DataReference> targetVariablesTemp = DataTransferUtilities.GetVariablesByPhysicalType(targetRegionRef, SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.Temperature], Queries.InputOutput.Input);
            // Grab list of variables of right categories for source Heat Rate
            List<DataReference> sourceVariablesHeatRate = DataTransferUtilities.GetVariablesByPhysicalType(sourceRegionRef, SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.HeatRate], Queries.InputOutput.Output);
            // Grab list of variables of right categories for target Heat Rate
            List<DataReference> targetVariablesHeatRate = DataTransferUtilities.GetVariablesByPhysicalType(targetRegionRef, SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.HeatRate], Queries.InputOutput.Input);

            // call thermal method
            MatchThermalsVars(sourceVariablesFinal, targetVariablesFinal,
                 sourceVariablesHTC, targetVariablesHTC,
                 sourceVariablesTemp, targetVariablesTemp,
                 sourceVariablesHeatRate, targetVariablesHeatRate);

            #endregion Thermals variables

            // The final lists can be empty when nothing matched. The pairing holds by index, so
            // the two sets are built in the same order.
            sourceVariablesRefs = new DataReferenceSet(sourceVariablesFinal);
            targetVariablesRefs = new DataReferenceSet(targetVariablesFinal);
        }

        /// <summary>
        /// Check if the participant has any mechanical (Disp or Force) variables.
        /// This is useful in FSI type analyses.
        /// </summary>
        /// <param name="participant">Participant whose variables to check.</param>
        /// <returns>True if it has disp or force variable.</returns>
        public static bool HasStructuralVariables(SystemCouplingParticipant participant)
        {
            bool retVal = false;

            // Check variables list
            foreach (SystemCouplingVariable variable in participant.Variables)
            {
                // Returns on the first match. A participant with no variables returns false.
                if (variable.PhysicalType == SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.Displacements]
                    || variable.PhysicalType == SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.Force])
                {
                    retVal = true;
                    break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Check if the participant has any thermal variables.
        /// This is useful in FSI type analyses.
        /// </summary>
        /// <param name="participant">Participant whose variables to check.</param>
        /// <returns>True if it has thermal variable.</returns>
        public static bool HasThermalVariables(SystemCouplingParticipant participant)
        {
            bool retVal = false;

            // Check variables list
            foreach (SystemCouplingVariable variable in participant.Variables)
            {
                // Any one of temperature, HTC or heat rate is enough to return true. A participant
                // with no variables returns false.
                if (variable.PhysicalType == SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.Temperature]
                    || variable.PhysicalType == SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.HeatTransferCoefficient]
                    || variable.PhysicalType == SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.HeatRate])
                {
                    retVal = true;
                    break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Check if the variable is a typical MAPDL variable.
        /// We could there be also another solver like Abaqus and we shouldn't assume INCD or FORC. This must be MAPDL specific.
        /// </summary>
        /// <param name="variable">Variable whose internal name to check.</param>
        /// <returns>True if it matches typical MAPDL variables.</returns>
        public static bool TypicalMAPDLVariable(SystemCouplingVariable variable)
        {
            bool retVal = false;

            // Schematic internal names are uppercase, but MAPDL SC command line usage may have lowercase. Make sure we test with lower case.
            if (variable.InternalName.ToLowerInvariant() == "INCD".ToLowerInvariant() ||
                variable.InternalName.ToLowerInvariant() == "FORC".ToLowerInvariant() ||
                variable.InternalName.ToLowerInvariant() == "HCOEF".ToLowerInvariant() ||
                variable.InternalName.ToLowerInvariant() == "TBULK".ToLowerInvariant() ||
                variable.InternalName.ToLowerInvariant() == "HFLW".ToLowerInvariant() ||
                 variable.InternalName.ToLowerInvariant() == "TEMP".ToLowerInvariant() )
            {
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Check if the variable is an MAPDL incremental Disp variable.
        /// We could there be also another solver like Abaqus and we shouldn't assume INCD. This must be MAPDL specific.
        /// </summary>
        /// <param name="variable">Variable whose internal name to check.</param>
        /// <returns>True if it matches typical MAPDL INCD var.</returns>
        public static bool TypicalDisplacementVar(SystemCouplingVariable variable)
        {
            bool retVal = false;

            // The physical type is compared case-insensitively, but the name check below runs only
            // for displacement variables. Unlike TypicalForceVar, a variable named INCD with
            // another physical type returns false.
            if (variable.PhysicalType.ToLowerInvariant() == SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.Displacements].ToLowerInvariant())
            {
                // Schematic internal names are uppercase, but MAPDL SC command line usage may have lowercase. Make sure we test with lower case.
                if (variable.InternalName.ToLowerInvariant() == "INCD".ToLowerInvariant() ||
                    variable.InternalName.ToLowerInvariant() == "displacement".ToLowerInvariant())
                {
                    retVal = true;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Check if the variable is an MAPDL incremental Disp variable.
        /// We could there be also another solver like Abaqus and we shouldn't assume INCD. This must be MAPDL specific.
        /// </summary>
        /// <param name="variable">Variable whose internal name to check.</param>
        /// <returns>True if it matches typical MAPDL INCD var.</returns>
        public static bool TypicalIncrementalDisplacementVar(SystemCouplingVariable variable)
        {
            // Accepts exactly the same names as TypicalDisplacementVar, so the two methods cannot
            // give different answers.
            return TypicalDisplacementVar(variable);
        }

        /// <summary>
        /// Check if the variable is an MAPDL Force variable.
        /// We could there be also another solver like Abaqus and we shouldn't assume FORC. This must be MAPDL specific.
        /// </summary>
        /// <param name="variable">Variable whose internal name to check.</param>
        /// <returns>True if it matches typical MAPDL FORC var.</returns>
        public static bool TypicalForceVar(SystemCouplingVariable variable)
        {
            bool retVal = false;

            // Schematic internal names are uppercase, but MAPDL SC command line usage may have lowercase. Make sure we test with lower case.
            if (variable.InternalName.ToLowerInvariant() == "FORC".ToLowerInvariant() ||
                variable.InternalName.ToLowerInvariant() == "force".ToLowerInvariant())
            {
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Check if the variable is an MAPDL HTC variable.
        /// We could there be also another solver like Abaqus and we shouldn't assume HCOEF. This must be MAPDL specific.
        /// </summary>
        /// <param name="variable">Variable whose internal name to check.</param>
        /// <returns>True if it matches typical MAPDL HCOEF var.</returns>
        public static bool TypicalHTCVar(SystemCouplingVariable variable)
        {
            bool retVal = false;

            // Schematic internal names are uppercase, but MAPDL SC command line usage may have lowercase. Make sure we test with lower case.
            if (variable.InternalName.ToLowerInvariant() == "HCOEF".ToLowerInvariant() ||
                variable.InternalName.ToLowerInvariant() == "heat-transfer-coefficient".ToLowerInvariant())
            {
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Check if the variable is an MAPDL TBULK variable.
        /// We could there be also another solver like Abaqus and we shouldn't assume TBULK. This must be MAPDL specific.
        /// </summary>
        /// <param name="variable">Variable whose internal name to check.</param>
        /// <returns>True if it matches typical MAPDL TBULK var.</returns>
        public static bool TypicalOutsideTemperatureVar(SystemCouplingVariable variable)
        {
            bool retVal = false;

            // Schematic internal names are uppercase, but MAPDL SC command line usage may have lowercase. Make sure we test with lower case.
            if (variable.InternalName.ToLowerInvariant() == "TBULK".ToLowerInvariant() ||
                variable.InternalName.ToLowerInvariant() == "near-wall-temperature".ToLowerInvariant())
            {
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Check if the variable is an MAPDL HFLW variable.
        /// We could there be also another solver like Abaqus and we shouldn't assume HFLW. This must be MAPDL specific.
        /// </summary>
        /// <param name="variable">Variable whose internal name to check.</param>
        /// <returns>True if it matches typical MAPDL HFLW var.</returns>
        public static bool TypicalHeatRateVar(SystemCouplingVariable variable)
        {
            bool retVal = false;

            // Schematic internal names are uppercase, but MAPDL SC command line usage may have lowercase. Make sure we test with lower case.
            if (variable.InternalName.ToLowerInvariant() == "HFLW".ToLowerInvariant() ||
                variable.InternalName.ToLowerInvariant() == "heatflow".ToLowerInvariant())
            {
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Check if the variable is an MAPDL TEMP variable.
        /// We could there be also another solver like Abaqus and we shouldn't assume TEMP. This must be MAPDL specific.
        /// </summary>
        /// <param name="variable">Variable whose internal name to check.</param>
        /// <returns>True if it matches typical MAPDL TEMP var.</returns>
        public static bool TypicalFixedTemperatureVar(SystemCouplingVariable variable)
        {
            bool retVal = false;

            // Schematic internal names are uppercase, but MAPDL SC command line usage may have lowercase. Make sure we test with lower case.
            if (variable.InternalName.ToLowerInvariant() == "TEMP".ToLowerInvariant() ||
                variable.InternalName.ToLowerInvariant() == "temperature".ToLowerInvariant())
            {
                retVal = true;
            }

            return retVal;
        }
        #endregion Public static method(s)

        #region Private static method(s)
        /// <summary>
        /// Private method to match structural variables.
        /// In case of multiple variables, it matches the typical variable more closely to be matched.
        /// </summary>
        /// <param name="srcFinal">Source list to add the matched variables.</param>
        /// <param name="trgFinal">Target list to add the matched variables.</param>
        /// <param name="srcCurr">Source list of variables to be matched.</param>
        /// <param name="trgCurr">Target list of variables to be matched.</param>
        /// <param name="type">Str, expected to be displacement or force.</param>
        private static void MatchVars(List<DataReference> srcFinal, List<DataReference> trgFinal, List<DataReference> srcCurr, List<DataReference> trgCurr, string type)
        {
            // Set src final to do the matching in initially expected case that there is one variable each in the source & target
            // srcCurr & trgCurr will be the complete list of all source & target variables respectively
            DataReference srcToUse = null;
            DataReference trgToUse = null;

            // Not multiple in both src and trgt
            if (srcCurr.Count == 1 && trgCurr.Count == 1)
            {
                // With exactly one variable on each side, they pair directly and names are not
                // checked. Neither of the multi-variable blocks below runs in this case.
                srcToUse = srcCurr[0];
                trgToUse = trgCurr[0];
            }

            // Check multiple in target, and avoid multiple checking if we already know srcToUse & trgtToUse, else pick some reasonable defaults.
            if (trgCurr.Count > 1)
            {
                foreach (DataReference trg in trgCurr)
                {
                    // The type string must be exactly one of the six literals tested below. Any
                    // other value matches no name, so the first variable in the list is taken.
                    SystemCouplingVariable sccVar = CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(trg);
                    if ((type == "displacement" && TypicalDisplacementVar(sccVar)) ||
                        (type == "force" && TypicalForceVar(sccVar)) ||
                        (type == "htc" && TypicalHTCVar(sccVar)) ||
                        (type == "tbulk" && TypicalOutsideTemperatureVar(sccVar)) ||
                        (type == "heatrate" && TypicalHeatRateVar(sccVar)) ||
                        (type == "temperature" && TypicalFixedTemperatureVar(sccVar)))
                    {
                        trgToUse = trg;
                        break;
                    }
                }

                // In principle the trgCurr[0] should be caught by the TypicalVarMAPDL check and hence we should never actually get to this.
                // Is there a case of two variabes both named incd & force in MAPDL? Or can we have different names only with Abaqus etc? This is an issue.
                // Leave this in as a decent compromise
                if (trgToUse == null)
                {
                    // When no target has a typical name, the first target in query order is used,
                    // so the order returned by the query decides the pairing.
                    trgToUse = trgCurr[0];
                }

                // Always use srcCurr[0] in this case
                if (srcCurr.Count == 1)
                {
                    // Covers several targets with one source. The one-to-one case above does not
                    // apply then, so the single source must be assigned here or no pair is added.
                    srcToUse = srcCurr[0];
                }
            }

            // This block runs after the target block, so when both sides have several variables,
            // the target choice from above is kept and only the source is chosen here.
            if (srcCurr.Count > 1)
            {
                foreach (DataReference src in srcCurr)
                {
                    SystemCouplingVariable sccVar = CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(src);
                    if ((type == "displacement" && TypicalDisplacementVar(sccVar)) ||
                        (type == "force" && TypicalForceVar(sccVar)) ||
                        (type == "htc" && TypicalHTCVar(sccVar)) ||
                        (type == "tbulk" && TypicalOutsideTemperatureVar(sccVar)) ||
                        (type == "heatrate" && TypicalHeatRateVar(sccVar)) ||
                        (type == "temperature" && TypicalFixedTemperatureVar(sccVar)))
                    {
                        srcToUse = src;
                        break;
                    }
                }

                // In principle the srcCurr[0] should be caught by the TypicalVarMAPDL check and hence we should never actually get to this.
                // Is there a case of two variabes both named incd & force in MAPDL? Or can we have different names only with Abaqus etc? This is an issue.
                // Leave this in as a decent compromise
                if (srcToUse == null)
                {
                    // When no source has a typical name, the first source in query order is used.
                    srcToUse = srcCurr[0];
                }

                // Ensure trgToUse has been set and matched if not above
                if (trgCurr.Count == 1)
                {
                    // Covers one target with several sources. The target block above does not run
                    // in that case, so trgToUse would otherwise stay null.
                    trgToUse = trgCurr[0];
                }
            }

            // Adding both or neither keeps the two final lists the same length, so index i in the
            // source list always pairs with index i in the target list. If either list is empty,
            // nothing is added and the physical type is silently left uncoupled.
            if (srcToUse != null && trgToUse != null)
            {
                srcFinal.Add(srcToUse);
                trgFinal.Add(trgToUse);
            }
        }
        #endregion Private static method(s)

        #region Thermals
        /// <summary>
        /// Private method to match thermal variables.
        /// In addition to existing matching of Displacement & Force, uses the thermal approach.
        /// If HTC & TBULK are found for both source & target, use these as they are the preferred variables.
        /// If not found, default to the old approach which is temp for source & target.
        /// </summary>
        /// <param name="finalSourceVarsList">Source list to add the matched variables.</param>
        /// <param name="finalTargetVarsList">Target list to add the matched variables.</param>
        /// <param name="sourceHTCVars">Source list of HTC variables to be matched.</param>
        /// <param name="targetHTCVars">Target list of HTC variables to be matched.</param>
        /// <param name="sourceTempVars">Source list of Temp variables to be matched.</param>
        /// <param name="targetTempVars">Target list of Temp variables to be matched.</param>
        /// <param name="sourceHeatRateVars">Source list of HeatRate variables to be matched.</param>
        /// <param name="targetHeatRateVars">Target list of HeatRate variables to be matched.</param>
        private static void MatchThermalsVars(List<DataReference> finalSourceVarsList, List<DataReference> finalTargetVarsList,
           List<DataReference> sourceHTCVars, List<DataReference> targetHTCVars,
           List<DataReference> sourceTempVars, List<DataReference> targetTempVars,
           List<DataReference> sourceHeatRateVars, List<DataReference> targetHeatRateVars)
        {
            // Records which thermal path was taken: 0 none, 1 HTC with bulk temperature, 3
            // temperature, 2 heat rate. Each later path runs only while it is still 0, so at most
            // one thermal pairing is ever added.
            int thermalToUse = 0;

            // Try HTC and TBULK first
            // Although we are checking for existence of both source & target HTC and ALL Temp here, we'll then MatchVars and hence only try to match HTC & TBULK, and NOT TEMP!
            // So really we could be matching HTC & Tbulk 1:1 or HTC & Temp 2:2 etc.
            // Hmm, if the latter or some similar case, then would this even be desirable, does it even make sense to couple these to the same TEMP?? Not sure really...
            if (sourceHTCVars.Count >= 1 && targetHTCVars.Count >= 1 && sourceTempVars.Count >= 1 && targetTempVars.Count >= 1)
            {
                // Scratch lists keep the HTC and TBULK results apart from the final lists until
                // both are known to have matched.
                List<DataReference> htc_src = new List<DataReference>();
                List<DataReference> htc_trgt = new List<DataReference>();
                List<DataReference> tbulk_src = new List<DataReference>();
                List<DataReference> tbulk_trgt = new List<DataReference>();

                // First match HTC
                MatchVars(htc_src, htc_trgt, sourceHTCVars, targetHTCVars, "htc");

                // Match TBULK or the other String argument which we'll pass in
                MatchVars(tbulk_src, tbulk_trgt, sourceTempVars, targetTempVars, "tbulk");

                // Both pairings must succeed before either is copied to the final lists, so an HTC
                // pair is never coupled without its bulk temperature pair. If either fails,
                // nothing from this branch is kept and the temperature fallback below runs
                // instead.
                if (htc_src.Count == 1 && htc_trgt.Count == 1 && tbulk_src.Count == 1 && tbulk_trgt.Count == 1)
                {
                    finalSourceVarsList.Add(htc_src[0]);
                    finalTargetVarsList.Add(htc_trgt[0]);

                    finalSourceVarsList.Add(tbulk_src[0]);
                    finalTargetVarsList.Add(tbulk_trgt[0]);

                    thermalToUse = 1;
                }
            }

            // Else TEMP
            if (thermalToUse == 0)
            {
                // Reached when HTC or temperature variables are missing on either side, or when
                // the HTC/TBULK pairing failed. The temperature lists are matched again here, this
                // time preferring TEMP names instead of TBULK names.
                if (sourceTempVars.Count >= 1 && targetTempVars.Count >= 1)
                {
                    MatchVars(finalSourceVarsList, finalTargetVarsList, sourceTempVars, targetTempVars, "temperature");
                    thermalToUse = 3;
                }
            }

            // Else HEATRATE input
            if (thermalToUse == 0)
            {
                // Heat rate is tried only when no temperature pair was attempted. MatchVars can
                // still add nothing (for example when both sides have several variables and no
                // typical name), yet thermalToUse is set to 3 regardless, so this branch is then
                // skipped.
                if (sourceHeatRateVars.Count >= 1 && targetHeatRateVars.Count >= 1)
                {
                    MatchVars(finalSourceVarsList, finalTargetVarsList, sourceHeatRateVars, targetHeatRateVars, "heatrate");
                    thermalToUse = 2;
                }
            }
        }
        #endregion
    }
}
