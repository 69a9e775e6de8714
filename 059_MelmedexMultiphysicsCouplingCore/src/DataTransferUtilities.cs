using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.MultiphysicsCoupling.Core.Queries;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Melmedex.MultiphysicsCoupling.Core
{
    public static class DataTransferUtilities
    {
        public static bool AreSourcesAvailable(DataContainerReference container)
        {
            // The container is checked before it is queried, so a bad argument fails here rather
            // than inside the reference-set lookup.
            Melmedex.MultiphysicsCoupling.Core.Queries.QueryHelper.ValidateContainerArgument(container);
            DataReferenceSet allSources = QueryHelper.GetDataReferenceSetFromContainer(container, "SystemCouplingParticipant");
            // Any participant counts as a source here; whether it has output variables is not
            // checked, unlike GetAvailableSourceParticipants.
            if (allSources.Count > 0)
            {
                return true;
            }           
            return false;
        }

        public static IEnumerable<DataReference> GetAllAvailableParticipants(DataContainerReference container)
        {
            // Get all instances of SystemCouplingParticipant in the given container
            System.Collections.ObjectModel.ReadOnlyCollection<DataReference> refs = CurrentContext.AsQueryContext.Project.GetDataReferencesByType(container, "SystemCouplingParticipant");
            foreach (DataReference dr in refs)
            {
                yield return dr;
            }
        }

        /// <summary>
        /// Participants are yielded lazily, in container order. Only those with at least one region
        /// that has at least one output variable are included.
        /// </summary>
        public static IEnumerable<DataReference> GetAvailableSourceParticipants(DataContainerReference container)
        {
            // Get all instances of SystemCouplingParticipant in the given container
            foreach (DataReference dr in GetAllAvailableParticipants(container))
            {
                // For each one, check if they have any regions with output variables, if so, add them
                IEnumerable<DataReference> outputRegions = GetAvailableSourceRegions(dr);
                // GetAvailableSourceRegions is itself a lazy iterator, so breaking after the first
                // region means the variable queries for the remaining regions are never run.
                bool foundRegionWithOutputVariable = false;
                foreach (DataReference reg in outputRegions)
                {
                    foundRegionWithOutputVariable = true;
                    // We just need one, we don't care what it is
                    break;
                }
                // Add any participant with at least one region with output variables
                if (foundRegionWithOutputVariable == true)
                {
                    yield return dr;
                }
            }
        }

        /// <summary>
        /// A null source excludes no participant. Otherwise the source itself is left out even if
        /// it also has input regions.
        /// </summary>
        public static IEnumerable<DataReference> GetAvailableTargetParticipants(DataContainerReference container, DataReference source)
        {
            // Get all instances of SystemCouplingParticipant in the given container
            foreach (DataReference dr in GetAllAvailableParticipants(container))
            {
                // For each one, check if they have any regions with input variables, if so, add them
                IEnumerable<DataReference> inputRegions = GetAvailableTargetRegions(dr, null);
                bool foundRegionWithInputVariable = false;
                foreach (DataReference reg in inputRegions)
                {
                    foundRegionWithInputVariable = true;
                    // We just need one, we don't care what it is
                    break;
                }
                // Add any participant with at least one region with input variables, other than the source
                if (foundRegionWithInputVariable == true && (source == null || (!dr.Equals(source))))
                {
                    yield return dr;
                }
            }
        }

        public static IEnumerable<DataReference> GetAllAvailableRegions(DataReference participantRef)
        {
            // Get a reference set of all regions from the participant
            DataReferenceSet refs = null;
            // The container lock is suspended only around the query call. The returned set is
            // enumerated after the lock is restored.
            using (CurrentContext.AsQueryContext.SuspendContainerLock(participantRef.Container))
            {
                refs = Melmedex.MultiphysicsCoupling.Core.Queries.GetRegionsInvoker.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsQueryContext, participantRef);    
            }
            
            // This method is an iterator, so the query above runs on the first MoveNext, not when
            // the method is called.
            foreach (DataReference dr in refs)
            {
                yield return dr;
            }
        }

        public static IEnumerable<DataReference> GetAvailableSourceRegions(DataReference sourceParticipantRef)
        {
            // Get all instances of SystemCouplingRegions in the given participant
            foreach (DataReference dr in DataTransferUtilities.GetAllAvailableRegions(sourceParticipantRef))
            {
                // Get the variables of output type attached to the source region
                IEnumerable<DataReference> outputVariables = DataTransferUtilities.GetAvailableSourceVariables(dr);
                bool foundOutputVariable = false;
                foreach (DataReference outVarRef in outputVariables)
                {
                    foundOutputVariable = true;
                    break;
                }
                if(foundOutputVariable) { yield return dr; } 

            }
        }

        /// <summary>
        /// When sourceVarRef is null, a region qualifies on any input variable. Otherwise it needs
        /// an input variable of the same physical type as the source variable.
        /// </summary>
        public static IEnumerable<DataReference> GetAvailableTargetRegions(DataReference targetParticipantRef, DataReference sourceVarRef)
        {

            // Get all instances of SystemCouplingRegions in the given participant, but only if they have matching input variables
            foreach (DataReference dr in DataTransferUtilities.GetAllAvailableRegions(targetParticipantRef))
            {
                // Get the variables of input type attached to the target region
                IEnumerable<DataReference> outputVariables = DataTransferUtilities.GetAvailableTargetVariables(dr, sourceVarRef);
                // Despite its name, this flag tracks matching input variables on the target
                // region.
                bool foundOutputVariable = false;
                foreach (DataReference outVarRef in outputVariables)
                {
                    foundOutputVariable = true;
                    break;
                }
                // Lastly, determine if the target region is a static data participant, in which case, we DO need to check for arbitrary data, user accepts fate
                var targetParticipant = CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingParticipant>(targetParticipantRef);
                // A static data participant accepts every region when alpha features are on, even
                // one with no matching input variable. The type check is redone for every region
                // of the same participant.
                if (targetParticipant is SystemCouplingStaticDataParticipant && Utilities.AlphaFeatures())
                {
                  foundOutputVariable = true;
                }
                // Regions are yielded in the order returned by GetRegions.
                if (foundOutputVariable) { yield return dr; } 

            }
        }

        /// <summary>
        /// Get all variables attached to this region
        /// </summary>
        /// <param name="regionRef"></param>
        /// <returns></returns>
        public static IEnumerable<DataReference> GetAllAvailableVariables(DataReference regionRef, Melmedex.MultiphysicsCoupling.Core.Queries.InputOutput direction)
        {
            DataReferenceSet srcVarRedSet = null;
            // Same pattern as GetAllAvailableRegions: the lock is suspended only for the query,
            // and the query is deferred until enumeration starts.
            using (CurrentContext.AsQueryContext.SuspendContainerLock(regionRef.Container))
            {
                // Get the variables attached to the source region
                srcVarRedSet = Melmedex.MultiphysicsCoupling.Core.Queries.GetVariables.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsQueryContext, regionRef, direction);      
            }
            

            foreach (DataReference dr in srcVarRedSet)
            {
                 yield return dr;
            }
        }

        public static IEnumerable<DataReference> GetAvailableSourceVariables(DataReference sourceRegRef)
        {
            // Get all output variables attached to this region
            foreach (DataReference outRed in DataTransferUtilities.GetAllAvailableVariables(sourceRegRef, Melmedex.MultiphysicsCoupling.Core.Queries.InputOutput.Output))
            {
                yield return outRed;
            }
        }

        /// <summary>
        /// The source variable is bound again for every target input variable. The result holds
        /// only inputs whose physical type equals the source's, ignoring case.
        /// </summary>
        public static IEnumerable<DataReference> GetAvailableTargetVariables(DataReference targetRegRef, DataReference sourceVarRef)
        {
            // Get all input variables attached to this region, but only if they match the variable type of the chosen source variable
            foreach (DataReference inRed in DataTransferUtilities.GetAllAvailableVariables(targetRegRef, Melmedex.MultiphysicsCoupling.Core.Queries.InputOutput.Input))
            {
                bool addNow = false;
                //If we use GetAvailableTargetVariables w/o a source, we want all of them (no need to check source)
                if (sourceVarRef != null)
                {
                    var targetVariable = CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(inRed);
                    var sourceVariable = CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(sourceVarRef);
                    // Case-insensitive match through invariant lowering, for example "Force" and
                    // "force" match. Any other difference in spelling does not match.
                    if (targetVariable.PhysicalType.ToLowerInvariant() == sourceVariable.PhysicalType.ToLowerInvariant())
                    {
                        addNow = true;
                    }
                }
                else
                {
                    addNow = true;
                }
                if (addNow)
                {
                    yield return inRed;
                }

            }
        }

        public static IEnumerable<DataReference> GetAllDataTransfers(DataContainerReference container)
        {
            // The returned collection is materialised when this is called, unlike the iterator
            // methods above.
            return CurrentContext.AsQueryContext.Project.GetDataReferencesByType(container, "DataTransfer");

        }

        public static DataReference GetDataTransferReferenceByName(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container, string dataTransferName)
        {
            DataReference refToReturn = null;
            System.Collections.Generic.IEnumerable<DataReference> allDT = ProjectSchematicHelper.GetDataReferencesByType(context, container, "DataTransfer");

            foreach (DataReference dr in allDT)
            {
                // Exact, case-sensitive name comparison. The first match in container order wins,
                // and null is returned when nothing matches, including for a null name.
                if (dr.Name == dataTransferName)
                {
                    refToReturn = dr;
                    break;
                }
            }
            return refToReturn;
        }

        /// <summary>
        /// Get Participant Reference for an input region reference
        /// </summary>
        /// <param name="regionReference"></param>
        /// <returns></returns>
        public static DataReference GetParticipantReferenceForRegion(DataReference regionReference)
        {
            System.Collections.Generic.IEnumerable<DataReference> parts = null;
            // Only the region's own container is searched. A region not listed by any participant
            // there yields null.
            parts = GetAllAvailableParticipants(regionReference.Container);
            foreach (DataReference partRef in parts)
            {
                var part = CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingParticipant>(partRef);
                // The first participant whose RegionReferences contains the region is returned. If
                // several list it, later ones are never seen.
                if (part.RegionReferences.Contains(regionReference))
                {
                    return partRef;

                }
            }
            return null;
        }

        /// <summary>
        /// Get Data transfer reference for a DT settings reference
        /// </summary>
        /// <param name="dataTransferSettings"></param>
        /// <returns></returns>
        public static DataReference GetDataTransferReferenceForSettings(DataReference dataTransferSettings)
        {
            System.Collections.Generic.IEnumerable<DataReference> dts = null;
            dts = GetAllDataTransfers(dataTransferSettings.Container);
            foreach (DataReference dtRef in dts)
            {
                var dt = CurrentContext.AsQueryContext.Project.TryBind<DataTransferEntity>(dtRef);
                // A transfer is matched by its TransferSettings reference, and the first match
                // wins. Null is returned when no transfer in the container uses these settings.
                if (dt.TransferSettings == dataTransferSettings)
                {
                    return dtRef;
                }
            }
            return null;
        }



        /// <summary>
        /// Get Participant Reference for an input variable reference
        /// </summary>
        /// <param name="variableReference"></param>
        /// <returns></returns>
        public static DataReference GetParticipantReferenceForVariable(DataReference variableReference)
        {
            System.Collections.Generic.IEnumerable<DataReference> parts = null;
            // The read lock covers the participant query as well as the binding and membership
            // checks below.
            using (CurrentContext.AsQueryContext.ContainerReadLock(variableReference.Container))
            {
                parts = GetAllAvailableParticipants(variableReference.Container);

                foreach (DataReference partRef in parts)
                {
                    var part = CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingParticipant>(partRef);
                    // Ownership is decided by the participant's VariableReferences list, not by
                    // walking its regions.
                    if (part.VariableReferences.Contains(variableReference))
                    {
                        return partRef;

                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Given a source region and a target region, get all the variable names common so they can be chosen/set
        /// </summary>
        /// <param name="sourceRegion"></param>
        /// <param name="targetRegion"></param>
        public static string[] GetTargetVariableNamesFromSourceRegion(DataReference sourceRegion, DataReference targetRegion)
        {
            List<string> returnList = new List<string>();
            DataReferenceSet sourceVars = null;
            DataReferenceSet targetVars = null;
            using (CurrentContext.AsQueryContext.SuspendContainerLock(sourceRegion.Container))
            {
                // Get the variables attached to the source region
                sourceVars = Melmedex.MultiphysicsCoupling.Core.Queries.GetVariables.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsQueryContext, sourceRegion, InputOutput.Output);
            }
            using (CurrentContext.AsQueryContext.SuspendContainerLock(targetRegion.Container))
            {
                // Get the variables attached to the target region
                targetVars = Melmedex.MultiphysicsCoupling.Core.Queries.GetVariables.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsQueryContext, targetRegion, InputOutput.Input);
            }          
            // Variables must match in physical type only
            List<SystemCouplingVariable> srcVariables = new List<SystemCouplingVariable>();
            // Every source variable is bound once up front, so the nested loop below does not bind
            // again per pair.
            foreach (DataReference var in sourceVars)
            {
                srcVariables.Add(CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(var));
            }

            // Get the variables attached to the target region
            List<SystemCouplingVariable> tarVariables = new List<SystemCouplingVariable>();
            foreach (DataReference var in targetVars)
            {
                 tarVariables.Add(CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(var));
            }
  
            foreach (SystemCouplingVariable scTar in tarVariables)
            {
                foreach (SystemCouplingVariable scSrc in srcVariables)
                {
                    // Physical types are lowered invariantly here, as in the other matchers in
                    // this class.
                    if (scSrc.PhysicalType.ToLowerInvariant() == scTar.PhysicalType.ToLowerInvariant())
                    {
                        // The break adds each target name at most once, even when several source
                        // variables share its type. Output order follows the target variables, and
                        // an empty array means no common type.
                        returnList.Add(scTar.DisplayText);
                        break;
                    }
                }
            }           
            return returnList.ToArray();
        }
        /// <summary>
        /// Given a participant and a region, determine if the participant has that region
        /// </summary>
        /// <param name="participant"></param>
        /// <param name="region"></param>
        /// <returns></returns>
        public static bool ParticipantHasRegion(DataReference participant, DataReference region)
        {
            DataReferenceSet regRefs = null;

            SystemCouplingParticipant particSys = CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingParticipant>(participant);
             // Membership is by the participant's stored RegionReferences, so no region query is
             // run.
             regRefs = particSys.RegionReferences;
             return regRefs.Contains(region);
        }
        /// <summary>
        /// Given a region and a variable, determine if the region has the output variable given
        /// </summary>
        /// <param name="region"></param>
        /// <param name="variable"></param>
        /// <returns></returns>
        public static bool RegionHasOutputVariable(DataReference region, DataReference variable)
        {
            List<string> regOutRefs = null;

            SystemCouplingRegion regionSys = CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingRegion>(region);
            regOutRefs = regionSys.OutputVariableNames;
            // Membership is tested by the variable's InternalName against the region's output name
            // list, not by reference.
            return regOutRefs.Contains(CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(variable).InternalName);
        }

        /// <summary>
        /// Given a region and a variable, determine if the region has the input variable given
        /// </summary>
        /// <param name="region"></param>
        /// <param name="variable"></param>
        /// <returns></returns>
        public static bool RegionHasInputVariable(DataReference region, DataReference variable)
        {
            List<string> regInRefs = null;

            SystemCouplingRegion regionSys = CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingRegion>(region);
            regInRefs = regionSys.InputVariableNames;
            // As for outputs, the variable is matched by InternalName within the region's input
            // name list.
            return regInRefs.Contains(CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(variable).InternalName);
        }

        /// <summary>
        /// Given a region and a variable, determine if the region has the variable given in the given direction
        /// </summary>
        /// <param name="region"></param>
        /// <param name="variable"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool RegionHasVariable(DataReference region, DataReference variable, InputOutput type)
        {
            switch (type)
            {
                case InputOutput.Input:
                    return RegionHasInputVariable(region, variable);
                case InputOutput.Output:
                // Any direction other than Input, including unexpected values, is treated as
                // Output.
                default:
                    return RegionHasOutputVariable(region, variable);
            }
        }


        /// <summary>
        /// Given a parent and a physical type, return a list of matching candidates in the inout direction specified
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="physType"></param>
        /// <param name="inout"></param>
        /// <returns></returns>
        public static List<DataReference> GetVariablesByPhysicalType(DataReference parent, string physType, InputOutput inout)
        {
            List<DataReference> newDREFs = new List<DataReference>();
            var regSys = CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingRegion>(parent);
            // A parent that does not bind as a region gives an empty list rather than an error.
            if (regSys != null)
            {
                // Get the variables attached to the parent region
                DataReferenceSet attRefs = Melmedex.MultiphysicsCoupling.Core.Queries.GetVariables.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsQueryContext, parent, inout);

                // Try to find variables in parent variable reference matching passed in type
                foreach (DataReference dr in attRefs)
                {
                    var varSys = CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(dr);
                    // References that do not bind as variables are skipped silently.
                    if (varSys != null)
                    {
                        // The match ignores case through invariant lowering. Each matching
                        // variable is added once, in query order.
                        if (varSys.PhysicalType.ToLowerInvariant() == physType.ToLowerInvariant())
                        {
                            // The reference is taken from the bound variable rather than reusing
                            // dr.
                            newDREFs.Add(varSys.GetDataReference());
                        }
                    }

                }

            }
            return newDREFs;
        }
    }
}
