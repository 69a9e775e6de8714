/*
 * Validates one DataTransferEntity at a time against naming, completeness, topology, physical-type
 * and coupling-consistency rules. Each rule records problems on the transfer as keyed entries in
 * its Errors collection, or as notices in its Messages collection. Participants, regions,
 * variables and settings are stored on the transfer as references and are resolved on each call
 * through Commands.CurrentContext.AsQueryContext.Project.TryBind, so every rule depends on the
 * current command context. Several rules also scan every DataTransferEntity in the same Container
 * to find duplicate names, transfers running in opposite directions, and over-defined target
 * regions. Two private helpers decide whether a peer transfer is fully specified and whether a
 * target participant is a static data participant.
 */
using System;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Locale;
using Melmedex.MultiphysicsCoupling.Core.Core;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;

namespace Melmedex.MultiphysicsCoupling.Core.Rules
{
    using Commands = Melmedex.Core.Commands;
    /// <summary>
    /// Stateless set of rule methods that all share one shape. Each takes the transfer, adds
    /// messages under string keys, and returns a Boolean outcome. A key names either the property
    /// the problem belongs to, such as "SourceRegion", or a category such as "Overdefined" or
    /// "ReverseTransfer".
    /// </summary>
    internal static class DataTransferValidationRules
    {
        #region Validation Rules
        /// <summary>
        /// Warns about missing or duplicate data transfer names.
        /// </summary>
        /// <param name="dataTransfer">The data transfer being validated by this rule.</param>
        /// <returns><c>true</c> if the data transfer has a name assigned and it does not conflict with any other coupling data transfer name; <c>false</c> otherwise.</returns>
        public static Boolean ValidateDisplayText(DataTransferEntity dataTransfer)
        {
            // Any failing check clears the result. The peer list fetched on the next line is used
            // only after the name is known to be non-blank.
            Boolean result = true;
            // Holds every DataTransferEntity in the same container, including this transfer and
            // suppressed ones. The duplicate scan below excludes only the transfer itself,
            // compared by reference.
            var dataTransferEntitis = dataTransfer.Container.GetDataObjectsByType<DataTransferEntity>();

            // Null and "" are rejected here. Names made only of whitespace are caught by the loop
            // in the else branch.
            if (String.IsNullOrEmpty(dataTransfer.DisplayText))
            {
                dataTransfer.Errors.Add("DisplayText", Message.Format("Data transfer name cannot be empty."));
                result = false;
            }
            else
            {
                // The flag stays true only if every character is whitespace. So "   " gets the
                // same "cannot be empty" error as an empty name, while " a " passes on to the
                // duplicate check.
                var isWhiteSpace = true;
                foreach (var character in dataTransfer.DisplayText)
                {
                    if (!Char.IsWhiteSpace(character))
                    {
                        isWhiteSpace = false;
                        break;
                    }
                }
                if (isWhiteSpace)
                {
                    dataTransfer.Errors.Add("DisplayText", Message.Format("Data transfer name cannot be empty."));
                    result = false;
                }
            }

            // The duplicate scan runs only for a usable name, so an empty or blank name produces
            // exactly one DisplayText error.
            if (result)
            {
                foreach (var other in dataTransferEntitis)
                {
                    // Both names are lowercased with the invariant culture, so "Force Transfer"
                    // and "force transfer" clash. The reference inequality stops a transfer from
                    // matching itself.
                    if (other != dataTransfer && other.DisplayText.ToLowerInvariant() == dataTransfer.DisplayText.ToLowerInvariant())
                    {
                        // The break keeps this to one error, even when several peers share the
                        // name. Each transfer in a clashing pair sees the other, so both get
                        // flagged when each is validated.
                        dataTransfer.Errors.Add("DisplayText", Message.Format("Data transfer named {0} already exists.", dataTransfer.DisplayText));
                        result = false;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Warns if source or target participants, regions or variables were omitted.
        /// </summary>
        /// <param name="dataTransfer">The data transfer being validated by this rule.</param>
        /// <returns><c>true</c> if the source and target participants, regions and variables have all been set; <c>false</c> otherwise.</returns>
        public static Boolean ValidateSourcesTargets(DataTransferEntity dataTransfer)
        {
            // The six checks are independent and none returns early.
            Boolean result = true;
            // A freshly created transfer with nothing set collects six errors, one under each
            // property key.
            if (dataTransfer.SourceParticipant == null)
            {
                dataTransfer.Errors.Add("SourceParticipant", Message.Format("Undefined source participant."));
                result = false;
            }
            if (dataTransfer.SourceRegion == null)
            {
                dataTransfer.Errors.Add("SourceRegion", Message.Format("Undefined source region."));
                result = false;
            }
            if (dataTransfer.SourceVariable == null)
            {
                dataTransfer.Errors.Add("SourceVariable", Message.Format("Undefined source variable."));
                result = false;
            }
            if (dataTransfer.TargetParticipant == null)
            {
                dataTransfer.Errors.Add("TargetParticipant", Message.Format("Undefined target participant."));
                result = false;
            }
            if (dataTransfer.TargetRegion == null)
            {
                dataTransfer.Errors.Add("TargetRegion", Message.Format("Undefined target region."));
                result = false;
            }
            if (dataTransfer.TargetVariable == null)
            {
                dataTransfer.Errors.Add("TargetVariable", Message.Format("Undefined target variable."));
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Warns if the source or target region topology is unsupported or the two do not match.
        /// </summary>
        /// <param name="dataTransfer">The data transfer being validated by this rule.</param>
        /// <returns><c>true</c> if the source and target regions are of the same supported type;<c>false</c> otherwise.</returns>
        public static Boolean ValidateTopologies(DataTransferEntity dataTransfer)
        {
            Boolean result = true;
            // The shared XmlValidationHandler instance decides which region topologies count as
            // supported.
            var validationHandler = XmlValidationHandler.GetInstance();
            // Precondition: both region references are set and resolvable, because nothing in this
            // rule catches a failed bind or a null result.
            var sourceRegion = Commands.CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingRegion>(dataTransfer.SourceRegion);
            var targetRegion = Commands.CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingRegion>(dataTransfer.TargetRegion);

            // The three checks are independent. A region can be unsupported and also mismatched,
            // giving up to three errors under "SourceRegion", "TargetRegion" and "Regions".
            if (!validationHandler.IsValidTopology(sourceRegion))
            {
                dataTransfer.Errors.Add("SourceRegion", Message.Format("Source region topology ({0}) is not supported.", Message.Format(sourceRegion.Topology.ToString())));
                result = false;
            }
            if (!validationHandler.IsValidTopology(targetRegion))
            {
                dataTransfer.Errors.Add("TargetRegion", Message.Format("Target region topology ({0}) is not supported.", Message.Format(targetRegion.Topology.ToString())));
                result = false;
            }
            // Topology values are compared directly. The message shows both through ToString,
            // target first and source second.
            if (sourceRegion.Topology != targetRegion.Topology)
            {
                dataTransfer.Errors.Add("Regions", Message.Format("Target region topology ({0}) does not match that of source region ({1}).", Message.Format(targetRegion.Topology.ToString()), Message.Format(sourceRegion.Topology.ToString())));
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Warns if may not be possible to constitute a meaningful data transfer with source and target variable pairs selected for this data transfer.
        /// </summary>
        /// <param name="dataTransfer">The data transfer being validated by this rule.</param>
        /// <returns><c>true</c> if the source and target variable physical types are supported and match;<c>false</c> otherwise.</returns>
        public static Boolean ValidatePhysicalTypes(DataTransferEntity dataTransfer)
        {
            Boolean result = true;
            // The same handler instance as in ValidateTopologies, here asked about variable
            // physical types.
            var validationHandler = XmlValidationHandler.GetInstance();
            // Precondition: both variable references are set and resolvable, because the binds
            // here are unguarded.
            var sourceVariable = Commands.CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(dataTransfer.SourceVariable);
            var targetVariable = Commands.CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(dataTransfer.TargetVariable);

            if (!validationHandler.IsValidPhysicalType(sourceVariable))
            {
                dataTransfer.Errors.Add("SourceVariable", Message.Format("Source variable physical type ({0}) is not supported.", Message.Format(sourceVariable.PhysicalType)));
                result = false;
            }
            if (!validationHandler.IsValidPhysicalType(targetVariable))
            {
                dataTransfer.Errors.Add("TargetVariable", Message.Format("Target variable physical type ({0}) is not supported.", Message.Format(targetVariable.PhysicalType)));
                result = false;
            }
            // Physical-type strings are compared case-insensitively, so "Force" and "force" count
            // as a match.
            if (sourceVariable.PhysicalType.ToLowerInvariant() != targetVariable.PhysicalType.ToLowerInvariant())
            {
                // If the target variable was already reported as unsupported, that error keeps the
                // "TargetVariable" key and the mismatch text is dropped. The result is still set
                // to false.
                if (!dataTransfer.Errors.ContainsKey("TargetVariable"))
                {
                    dataTransfer.Errors.Add("TargetVariable", Message.Format("Target variable physical type ({0}) does not match that of source variable ({1}).", Message.Format(targetVariable.PhysicalType), Message.Format(sourceVariable.PhysicalType)));
                }
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Warns about clashing data transfer stipulations which may cause the coupled system to fail or even to provide unpredictable results.
        /// </summary>
        /// <param name="dataTransfer">The data transfer being validated by this rule.</param>
        /// <returns><c>true</c> if there are no conflicting data transfers; <c>false</c> otherwise.</returns>
        public static Boolean ValidateMapping(DataTransferEntity dataTransfer)
        {
            // Peers come from the same container as the transfer being checked.
            var transfers = dataTransfer.Container.GetDataObjectsByType<DataTransferEntity>();
            foreach (var otherTransfer in transfers)
            {
                // A conflict candidate is another, unsuppressed transfer that feeds the same
                // target region from a different source region. Peers with the same source region
                // are never a mapping conflict.
                if (otherTransfer != dataTransfer && !otherTransfer.IsSuppressed && (dataTransfer.SourceRegion != otherTransfer.SourceRegion && dataTransfer.TargetRegion == otherTransfer.TargetRegion))
                {
                    // Peers with no target variable set are skipped before any binding.
                    if (otherTransfer.TargetVariable != null)
                    {
                        try
                        {
                            // This transfer's own target variable is rebound on every iteration
                            // inside the try. A failure to resolve it is therefore swallowed like
                            // a peer's, and the loop moves on.
                            var targetVariable = Commands.CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(dataTransfer.TargetVariable);
                            var otherTargetVariable = Commands.CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(otherTransfer.TargetVariable);

                            // A conflict needs both target physical types in the same group: both
                            // in SCConstants.MomentumVariables, or both in
                            // SCConstants.ThermalVariables. Example: A maps R1→R3 and B maps
                            // R2→R3, and both targets are thermal; validating A adds a "Mapping"
                            // error naming B.
                            if ((SCConstants.MomentumVariables.Contains(targetVariable.PhysicalType) && SCConstants.MomentumVariables.Contains(otherTargetVariable.PhysicalType)) ||
                                (SCConstants.ThermalVariables.Contains(targetVariable.PhysicalType) && SCConstants.ThermalVariables.Contains(otherTargetVariable.PhysicalType)))
                            {
                                dataTransfer.Errors.Add("Mapping", Message.Format("Another data transfer ({0}) has the same target region but a different source region. This is not allowed.", otherTransfer.DisplayText));
                                // Returns at the first conflicting peer, so at most one Mapping
                                // error is added per call.
                                return false;
                            }
                        }
                        catch (DataEntityNotFoundException)
                        {
                            // Keep going, because it's possible that additional data transfers in the list are valid: not all transfers might refer to expired references.
                        }
                    }
                }
            }
            // Reached when no peer conflicts, including when the container holds only this
            // transfer.
            return true;
        }

        /// <summary>
        /// Warns about multiple displacement transfers.
        /// </summary>
        /// <param name="dataTransfer">The data transfer being validated by this rule.</param>
        /// <returns><c>true</c> if there is no other defined displacements data transfer for the this data transfer's target region; <c>false</c> otherwise.</returns>
        public static Boolean ValidateDispTransfers(DataTransferEntity dataTransfer)
        {
            Boolean result = true;

            var transfers = dataTransfer.Container.GetDataObjectsByType<DataTransferEntity>();
            // Precondition: the target variable is set and resolvable, because this bind is
            // unguarded. Unresolvable peers are tolerated below.
            var targetVariable = Commands.CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(dataTransfer.TargetVariable);
            // The rule applies only when the target physical type equals the Displacements entry
            // of PhysTypeDict, ignoring case. Any other target passes untouched.
            if (targetVariable.PhysicalType.ToLowerInvariant() == SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.Displacements].ToLowerInvariant())
            {
                // Holds the first peer found that also targets displacements on the same region.
                DataTransferEntity other = null;
                foreach (var otherTransfer in transfers)
                {
                    // A peer must be a different, fully specified, unsuppressed transfer with the
                    // same target region. Its source region is irrelevant, so displacement
                    // transfers from R1 and from R2 onto R3 clash.
                    if (otherTransfer != dataTransfer && DataTransferSourcesTargetsFilled(otherTransfer) && (dataTransfer.TargetRegion == otherTransfer.TargetRegion && !otherTransfer.IsSuppressed))
                    {
                        SystemCouplingVariable otherTargetVariable = null;
                        try
                        {
                            // A peer whose target variable no longer resolves is skipped instead
                            // of failing the whole rule.
                            otherTargetVariable = Commands.CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(otherTransfer.TargetVariable);
                        }
                        catch (DataEntityNotFoundException)
                        {
                            continue;
                        }
                        // The peer's variable and its physical type are null-checked before
                        // lowercasing, then compared to Displacements ignoring case.
                        if (otherTargetVariable != null && (otherTargetVariable.PhysicalType != null) && (otherTargetVariable.PhysicalType.ToLowerInvariant() == SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.Displacements].ToLowerInvariant()))
                        {
                            other = otherTransfer;
                            break;
                        }
                    }
                }
                // The "Overdefined" key is shared with ValidateForceTrasnfers, and the guard stops
                // a second entry when both rules run. A clashing pair is flagged on both sides,
                // because each transfer finds the other.
                if (other != null && !dataTransfer.Errors.ContainsKey("Overdefined"))
                {
                    dataTransfer.Errors.Add("Overdefined", Message.Format("Another displacements data transfer ({0}) is already set up for this target region. The problem is over-defined.", other.DisplayText));
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Warns about multiple force transfers.
        /// </summary>
        /// <param name="dataTransfer">The data transfer being validated by this rule.</param>
        /// <returns><c>true</c> if there is no other defined forces data transfer for the this data transfer's target region; <c>false</c> otherwise.</returns>
        public static Boolean ValidateForceTrasnfers(DataTransferEntity dataTransfer)
        {
            Boolean result = true;

            var transfers = dataTransfer.Container.GetDataObjectsByType<DataTransferEntity>();
            // Precondition: the target variable is set and resolvable, as in
            // ValidateDispTransfers.
            var targetVariable = Commands.CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(dataTransfer.TargetVariable);
            // Uses the same algorithm as ValidateDispTransfers, with the Force entry of
            // PhysTypeDict in place of Displacements, compared ignoring case.
            if (targetVariable.PhysicalType.ToLowerInvariant() == SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.Force].ToLowerInvariant())
            {
                DataTransferEntity other = null;
                foreach (var otherTransfer in transfers)
                {
                    // Same peer filter as the displacement rule: a different, complete,
                    // unsuppressed transfer with the same target region.
                    if (otherTransfer != dataTransfer && DataTransferSourcesTargetsFilled(otherTransfer) && (dataTransfer.TargetRegion == otherTransfer.TargetRegion && !otherTransfer.IsSuppressed))
                    {
                        SystemCouplingVariable otherTargetVariable = null;
                        try
                        {
                            // Peers whose target variable can no longer be resolved are skipped.
                            otherTargetVariable = Commands.CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(otherTransfer.TargetVariable);
                        }
                        catch (DataEntityNotFoundException)
                        {
                            continue;
                        }
                        if (otherTargetVariable != null && (otherTargetVariable.PhysicalType != null) && (otherTargetVariable.PhysicalType.ToLowerInvariant() == SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.Force].ToLowerInvariant()))
                        {
                            other = otherTransfer;
                            break;
                        }
                    }
                }
                // Guarded because the displacement rule writes to the same "Overdefined" key.
                if (other != null && !dataTransfer.Errors.ContainsKey("Overdefined"))
                {
                    dataTransfer.Errors.Add("Overdefined", Message.Format("Another forces data transfer ({0}) is already set up for this target region. The problem is over-defined.", other.DisplayText));
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Warns about conflicting thermal data transfer combinations.
        /// </summary>
        /// <param name="dataTransfer">The data transfer being validated by this rule.</param>
        /// <returns><c>true</c> if there are no conflicting thermal data transfer combinations, <c>false</c> otherwise.</returns>
        public static Boolean ValidateThermalTransfers(DataTransferEntity dataTransfer)
        {
            // The rule picks one branch by the target physical type. Each branch scans the peers
            // once, looking for a reverse-direction transfer, a required partner transfer, and an
            // over-defining transfer.
            var result = true;
            var transfers = dataTransfer.Container.GetDataObjectsByType<DataTransferEntity>();
            // Both of the transfer's own variables are bound without a guard. The source variable
            // is used only for the final hint in the bulk-temperature branch.
            var targetVariable = Commands.CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(dataTransfer.TargetVariable);
            var sourceVariable = Commands.CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(dataTransfer.SourceVariable);

            // Physical types are compared here with exact, case-sensitive string equality. Branch
            // order: heat transfer coefficient, then bulk or static temperature, then heat rate,
            // then any other temperature. Targets of any other type pass with no entries.
            if (targetVariable.PhysicalType == SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.HeatTransferCoefficient])
            {
                // reversed means some peer runs the opposite way. hasTemperatureTransfer means a
                // temperature partner exists on the same region pair. other holds the last peer
                // found that over-defines the pair.
                var reversed = false;
                var hasTemperatureTransfer = false;
                DataTransferEntity other = null;
                foreach (var otherTransfer in transfers)
                {
                    // The transfer itself, incomplete peers and suppressed peers are all ignored.
                    if (otherTransfer != dataTransfer && DataTransferSourcesTargetsFilled(otherTransfer) && !otherTransfer.IsSuppressed)
                    {
                        // A peer on a different region pair matters only if it is the exact
                        // reverse of this one. Otherwise the peer has no effect.
                        if (dataTransfer.SourceRegion != otherTransfer.SourceRegion || dataTransfer.TargetRegion != otherTransfer.TargetRegion)
                        {
                            // Example: this transfer maps R1→R2 and a peer maps R2→R1, so the peer
                            // is a reverse. A peer mapping R1→R3 matches neither test and is
                            // ignored.
                            if (dataTransfer.SourceRegion == otherTransfer.TargetRegion && dataTransfer.TargetRegion == otherTransfer.SourceRegion)
                            {
                                SystemCouplingVariable otherTargetVariable = null;
                                try
                                {
                                    otherTargetVariable = Commands.CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(otherTransfer.TargetVariable);
                                }
                                catch (DataEntityNotFoundException)
                                {
                                    continue;
                                }
                                // The reverse peer counts only if its target is a heat rate, a
                                // heat transfer coefficient, or a variable that
                                // UtilitiesRules.TypicalOutsideTemperatureVar accepts.
                                if (otherTargetVariable != null && (otherTargetVariable.PhysicalType != null) && ((otherTargetVariable.PhysicalType == SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.HeatRate]) || (otherTargetVariable.PhysicalType == SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.HeatTransferCoefficient]) || UtilitiesRules.TypicalOutsideTemperatureVar(otherTargetVariable)))
                                {
                                    reversed = true;
                                }
                            }
                        }
                        else
                        {
                            // This branch handles a peer with the same source and target regions.
                            // Both of the peer's variables must resolve.
                            SystemCouplingVariable otherTargetVariable = null;
                            SystemCouplingVariable otherSourceVariable = null;
                            try
                            {
                                otherTargetVariable = Commands.CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(otherTransfer.TargetVariable);
                                otherSourceVariable = Commands.CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(otherTransfer.SourceVariable);
                            }
                            catch (DataEntityNotFoundException)
                            {
                                continue;
                            }
                            catch (NullReferenceException)
                            {
                                continue;
                            }

                            // The peer's physical types and internal names must all be present
                            // before any string comparison.
                            if (otherTargetVariable != null && (otherTargetVariable.PhysicalType != null) && (otherTargetVariable.InternalName != null && otherSourceVariable != null && otherSourceVariable.PhysicalType != null && otherSourceVariable.InternalName != null))
                            {
                                // A temperature peer is the required partner when its internal
                                // name equals "TBULK" ignoring case. It also qualifies whenever
                                // this transfer's own target participant passes StaticTargetCheck.
                                if (otherTargetVariable.PhysicalType == SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.Temperature])
                                {
                                    if (otherTargetVariable.InternalName.ToLowerInvariant() == "TBULK".ToLowerInvariant() || StaticTargetCheck(dataTransfer.TargetParticipant))
                                    {
                                        hasTemperatureTransfer = true;
                                        // The continue keeps the partner from also being counted
                                        // as over-defining by the check that follows.
                                        continue;
                                    }
                                }
                                // Any other same-pair peer with a thermal target marks the pair as
                                // over-defined. There is no break, so the last such peer is the
                                // one named in the error.
                                if (SCConstants.ThermalVariables.Contains(otherTargetVariable.PhysicalType))
                                {
                                    other = otherTransfer;
                                }
                            }
                        }
                    }
                }
                // The three outcomes are reported independently, so up to three errors can be
                // added under "ReverseTransfer", "Underdefined" and "Overdefined".
                if (reversed)
                {
                    dataTransfer.Errors.Add("ReverseTransfer", Message.Format("Cannot transfer this variable from this source region to this target region, because another data transfer is already defined that transfers equivalent quantity in the opposite direction."));
                    result = false;
                }
                if (!hasTemperatureTransfer)
                {
                    dataTransfer.Errors.Add("Underdefined", Message.Format("Must have a corresponding temperature data transfer. The problem is under-defined."));
                    result = false;
                }
                if (other != null)
                {
                    dataTransfer.Errors.Add("Overdefined", Message.Format("Another thermal data transfer ({0}) is already set up for this region. The problem is over-defined.", other.DisplayText));
                    result = false;
                }
                // Returning here keeps heat-transfer-coefficient targets out of the later
                // branches.
                return result;
            }

            // Temperature targets split in two. Bulk or static ones are handled here and return,
            // while plain temperature targets fall through to the last branch.
            if (targetVariable.PhysicalType == SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.Temperature])
            {
                // The own target qualifies by an internal name of "TBULK" in any case, or by a
                // static target participant.
                if ((targetVariable.InternalName.ToLowerInvariant() == "TBULK".ToLowerInvariant()) || StaticTargetCheck(dataTransfer.TargetParticipant))
                {
                    var reversed = false;
                    var hasHeatCoefficient = false;
                    DataTransferEntity other = null;
                    foreach (var otherTransfer in transfers)
                    {
                        // Same peer filter and reverse-direction test as the heat transfer
                        // coefficient branch.
                        if (otherTransfer != dataTransfer && DataTransferSourcesTargetsFilled(otherTransfer) && !otherTransfer.IsSuppressed)
                        {
                            if (dataTransfer.SourceRegion != otherTransfer.SourceRegion || dataTransfer.TargetRegion != otherTransfer.TargetRegion)
                            {
                                if (dataTransfer.SourceRegion == otherTransfer.TargetRegion && dataTransfer.TargetRegion == otherTransfer.SourceRegion)
                                {
                                    SystemCouplingVariable transferVariable = null;
                                    try
                                    {
                                        transferVariable = Commands.CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(otherTransfer.TargetVariable);
                                    }
                                    catch (DataEntityNotFoundException)
                                    {
                                        continue;
                                    }
                                    // Reverse peers qualify on the same three conditions as in the
                                    // heat transfer coefficient branch.
                                    if (transferVariable != null && (transferVariable.PhysicalType != null) && ((transferVariable.PhysicalType == SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.HeatRate]) || (transferVariable.PhysicalType == SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.HeatTransferCoefficient]) || UtilitiesRules.TypicalOutsideTemperatureVar(transferVariable)))
                                    {
                                        reversed = true;
                                    }
                                }
                            }
                            else
                            {
                                SystemCouplingVariable otherTargetVariable = null;
                                try
                                {
                                    otherTargetVariable = Commands.CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(otherTransfer.TargetVariable);
                                }
                                catch (DataEntityNotFoundException)
                                {
                                    continue;
                                }
                                if (otherTargetVariable != null && (otherTargetVariable.PhysicalType != null))
                                {
                                    // On the same region pair, a heat transfer coefficient peer is
                                    // the expected partner. A heat rate peer or another
                                    // temperature peer over-defines the pair.
                                    if (otherTargetVariable.PhysicalType == SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.HeatTransferCoefficient])
                                    {
                                        hasHeatCoefficient = true;
                                    }
                                    else if ((otherTargetVariable.PhysicalType == SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.HeatRate]) || (otherTargetVariable.PhysicalType == SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.Temperature]))
                                    {
                                        other = otherTransfer;
                                    }
                                }
                            }
                        }
                    }
                    if (reversed)
                    {
                        dataTransfer.Errors.Add("ReverseTransfer", Message.Format("Cannot transfer this variable from this source region to this target region, because another data transfer is already defined that transfers equivalent quantity in the opposite direction."));
                        result = false;
                    }
                    // A static target participant needs no heat transfer coefficient partner, so
                    // the Underdefined error is skipped for it.
                    if (!hasHeatCoefficient && !StaticTargetCheck(dataTransfer.TargetParticipant))
                    {
                        dataTransfer.Errors.Add("Underdefined", Message.Format("Must have a corresponding heat transfer coefficient data transfer. The problem is under-defined."));
                        result = false;
                    }
                    if (other != null)
                    {
                        dataTransfer.Errors.Add("Overdefined", Message.Format("Another thermal data transfer ({0}) is already set up for this region. The problem is over-defined.", other.DisplayText));
                        result = false;
                    }
                    // The hint is added only when every other check passed and the target is not
                    // static. A source variable whose internal name is "temperature" in any case
                    // gets a "SourceVariable" entry, yet result stays true and the rule still
                    // passes.
                    if (result && sourceVariable.InternalName.ToLowerInvariant() == "temperature" && !StaticTargetCheck(dataTransfer.TargetParticipant))
                    {
                        var message = Message.Format("Please select 'near wall temperature' as source, not 'temperature'.");
                        dataTransfer.Errors.Add("SourceVariable", message);
                    }

                    return result;
                }
            }

            // The heat rate branch does not return. Its result reaches the final return, because
            // the temperature test below fails for a heat rate target.
            if (targetVariable.PhysicalType == SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.HeatRate])
            {
                var reversed = false;
                DataTransferEntity other = null;
                foreach (var otherTransfer in transfers)
                {
                    if (otherTransfer != dataTransfer && DataTransferSourcesTargetsFilled(otherTransfer) && !otherTransfer.IsSuppressed)
                    {
                        if (dataTransfer.SourceRegion != otherTransfer.SourceRegion || dataTransfer.TargetRegion != otherTransfer.TargetRegion)
                        {
                            if (dataTransfer.SourceRegion == otherTransfer.TargetRegion && dataTransfer.TargetRegion == otherTransfer.SourceRegion)
                            {
                                SystemCouplingVariable otherTargetVariable = null;
                                try
                                {
                                    otherTargetVariable = Commands.CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(otherTransfer.TargetVariable);
                                }
                                catch (DataEntityNotFoundException)
                                {
                                    continue;
                                }
                                // Reverse peers qualify on the same three conditions as in the
                                // earlier branches.
                                if (otherTargetVariable != null && (otherTargetVariable.PhysicalType != null) && ((otherTargetVariable.PhysicalType == SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.HeatRate]) || (otherTargetVariable.PhysicalType == SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.HeatTransferCoefficient]) || UtilitiesRules.TypicalOutsideTemperatureVar(otherTargetVariable)))
                                {
                                    reversed = true;
                                }
                            }
                        }
                        else
                        {
                            SystemCouplingVariable otherTargetVariable = null;
                            try
                            {
                                otherTargetVariable = Commands.CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(otherTransfer.TargetVariable);
                            }
                            catch (DataEntityNotFoundException)
                            {
                                continue;
                            }
                            // The first same-pair peer with a target in ThermalVariables
                            // over-defines, and the loop stops there.
                            if (otherTargetVariable != null && (otherTargetVariable.PhysicalType != null) && (SCConstants.ThermalVariables.Contains(otherTargetVariable.PhysicalType)))
                            {
                                other = otherTransfer;
                                break;
                            }
                        }
                    }
                }
                if (reversed)
                {
                    dataTransfer.Errors.Add("ReverseTransfer", Message.Format("Cannot transfer this variable from this source region to this target region, because another data transfer is already defined that transfers equivalent quantity in the opposite direction."));
                    result = false;
                }
                if (other != null)
                {
                    dataTransfer.Errors.Add("Overdefined", Message.Format("Another thermal data transfer ({0}) is already set up for this region. The problem is over-defined.", other.DisplayText));
                    result = false;
                }
            }

            // Only plain temperature targets get here, since bulk and static temperature targets
            // already returned above.
            if (targetVariable.PhysicalType == SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.Temperature])
            {
                var reversed = false;
                DataTransferEntity other = null;
                foreach (var otherTransfer in transfers)
                {
                    if (otherTransfer != dataTransfer && DataTransferSourcesTargetsFilled(otherTransfer) && !otherTransfer.IsSuppressed)
                    {
                        if (dataTransfer.SourceRegion != otherTransfer.SourceRegion || dataTransfer.TargetRegion != otherTransfer.TargetRegion)
                        {
                            if (dataTransfer.SourceRegion == otherTransfer.TargetRegion && dataTransfer.TargetRegion == otherTransfer.SourceRegion)
                            {
                                SystemCouplingVariable otherTargetVariable = null;
                                try
                                {
                                    otherTargetVariable = Commands.CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(otherTransfer.TargetVariable);
                                }
                                catch (DataEntityNotFoundException)
                                {
                                    continue;
                                }
                                // Here a reverse peer counts only if it also targets temperature
                                // and UtilitiesRules.TypicalFixedTemperatureVar accepts its
                                // variable. Reverse heat-rate or heat-coefficient peers are
                                // ignored.
                                if (otherTargetVariable != null && (otherTargetVariable.PhysicalType != null) && otherTargetVariable.PhysicalType == SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.Temperature] && UtilitiesRules.TypicalFixedTemperatureVar(otherTargetVariable))
                                {
                                    reversed = true;
                                }
                            }
                        }
                        else
                        {
                            SystemCouplingVariable otherTargetVariable = null;
                            try
                            {
                                otherTargetVariable = Commands.CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(otherTransfer.TargetVariable);
                            }
                            catch (DataEntityNotFoundException)
                            {
                                continue;
                            }
                            if (otherTargetVariable != null && (otherTargetVariable.PhysicalType != null))
                            {
                                // A same-pair heat rate or temperature peer over-defines. There is
                                // no break, so the last one is named.
                                if ((otherTargetVariable.PhysicalType == SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.HeatRate]) || (otherTargetVariable.PhysicalType == SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.Temperature]))
                                {
                                    other = otherTransfer;
                                }
                                // A heat transfer coefficient on the same region pair means this
                                // transfer should target the bulk temperature instead. The error
                                // is added under "TargetVariable" unless that key is already
                                // set.
                                if (otherTargetVariable.PhysicalType == SCConstants.PhysTypeDict[SCConstants.PhysTypeEnum.HeatTransferCoefficient])
                                {
                                    var message = Message.Format("Please select Convection Reference Temperature (TBULK) as target, not Temperature (TEMP). Alternatively, suppress this data transfer: {0}.", otherTransfer.DisplayText);
                                    if (!dataTransfer.Errors.ContainsKey("TargetVariable"))
                                    {
                                        dataTransfer.Errors.Add("TargetVariable", message);
                                    }
                                    // The result goes false even when another error already holds
                                    // the "TargetVariable" key and this message was not stored.
                                    result = false;
                                }
                            }
                        }
                    }
                }
                if (reversed)
                {
                    dataTransfer.Errors.Add("ReverseTransfer", Message.Format("Cannot transfer this variable from this source region to this target region, because another data transfer is already defined that transfers equivalent quantity in the opposite direction."));
                    result = false;
                }
                if (other != null)
                {
                    dataTransfer.Errors.Add("Overdefined", Message.Format("Another thermal data transfer ({0}) is already set up for this region. The problem is over-defined.", other.DisplayText));
                    result = false;
                }
            }
            // Reached by heat rate and plain temperature targets, and by targets of any other type
            // with result still true.
            return result;
        }

        /// <summary>
        /// Message about expert data transfer use
        /// </summary>
        /// <param name="dataTransfer">The data transfer being validated by this rule.</param>
        /// <returns><c>true</c> always.</returns>
        public static Boolean CheckExpertTransfers(DataTransferEntity dataTransfer)
        {
            // The whole body sits in a try. Any unresolvable reference ends the rule silently with
            // true, so this rule never blocks.
            try
            {
                SystemCouplingVariable targetVariable = null;
                SystemCouplingVariable sourceVariable = null;
                // Unset references are skipped, so a half-filled transfer is still checked on the
                // side that is set.
                if (dataTransfer.TargetVariable != null)
                {
                    targetVariable = Commands.CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(dataTransfer.TargetVariable);
                }
                if (dataTransfer.SourceVariable != null)
                {
                    sourceVariable = Commands.CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(dataTransfer.SourceVariable);
                }

                // Either side having Exposure set to Expert is enough to raise the notice.
                if ((targetVariable != null && targetVariable.Exposure == VariableExposure.Expert) || (sourceVariable != null && sourceVariable.Exposure == VariableExposure.Expert))
                {
                    // The notice goes to Messages, not Errors. The guard stops a repeated run from
                    // adding a second entry under "ExpertVariable".
                    if (!dataTransfer.Messages.ContainsKey("ExpertVariable"))
                    {
                        dataTransfer.Messages.Add("ExpertVariable", Message.Format("Expert variables used in the data transfer."));
                    }
                }
            }
            catch (DataEntityNotFoundException)
            {
                return true;
            }

            return true;
        }
        #endregion

        #region Settings Validation Rules
        /// <summary>
        /// Aggregate the messages from validation of the data transfer settings.
        /// </summary>
        /// <param name="dataTransfer">The data transfer being validated by this rule.</param>
        /// <returns><c>true</c> if the data transfer has no errors; <c>false</c> otherwise.</returns>
        public static Boolean ValidateSettings(DataTransferEntity dataTransfer)
        {
            var result = true;
            // The settings entity is resolved from the TransferSettings reference without a guard.
            var settings = Commands.CurrentContext.AsQueryContext.Project.TryBind<DataTransferSettingsEntity>(dataTransfer.TransferSettings);
            // This must run before settings.Errors is read below. Its return value is not used;
            // the outcome is taken only from the settings' Errors.
            SCRulesManager.GetInstance().Validate(settings.GetDataReference());
            if (settings.Errors.Keys.Count != 0)
            {
                foreach (var key in settings.Errors.Keys)
                {
                    // Each settings error is copied to the transfer under the same key and text,
                    // so settings problems show up on the transfer itself.
                    dataTransfer.Errors.Add(key, settings.Errors[key]);
                }
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Check to see if incremental displacement is selected and there is no URF specified in the results.
        /// </summary>
        /// <param name="dataTransfer">The data transfer being validated by this rule.</param>
        /// <returns><c>true</c> always.</returns>
        public static Boolean CheckIncrDispAndURF(DataTransferEntity dataTransfer)
        {
            var settings = Commands.CurrentContext.AsQueryContext.Project.TryBind<DataTransferSettingsEntity>(dataTransfer.TransferSettings);
            // Only copies an existing "IncrDispAndURF" notice from the settings entity. This
            // method runs no validation, so it sees the notice only if something has already
            // written it to the settings' Messages.
            if (settings.Messages.ContainsKey("IncrDispAndURF") && !dataTransfer.Messages.ContainsKey("IncrDispAndURF"))
            {
                dataTransfer.Messages.Add("IncrDispAndURF", settings.Messages["IncrDispAndURF"]);
            }
            // The rule is informational and returns true whether or not a notice was copied.
            return true;
        }
        #endregion

        #region Utility methods
        /// <summary>
        /// Warns if the participants, regions or variables referenced by the data transfer are unavailable or do not belong together.
        /// </summary>
        /// <param name="dataTransfer">The data transfer being validated by this rule.</param>
        /// <returns><c>true</c> if the were no errors; <c>false</c> otherwise.</returns>
        public static Boolean ValidateCDI(DataTransferEntity dataTransfer)
        {
            // Declared outside the try so the resolved objects can be used after it.
            SystemCouplingParticipant sourceParticipant;
            SystemCouplingParticipant targetParticipant;
            SystemCouplingRegion sourceRegion;
            SystemCouplingRegion targetRegion;
            SystemCouplingVariable sourceVariable;
            SystemCouplingVariable targetVariable;

            // All six references are resolved together. If any of them is missing, a single
            // "OutdatedCDI" error is added and the rule stops.
            try
            {
                sourceParticipant = Commands.CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingParticipant>(dataTransfer.SourceParticipant);
                targetParticipant = Commands.CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingParticipant>(dataTransfer.TargetParticipant);
                sourceRegion = Commands.CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingRegion>(dataTransfer.SourceRegion);
                targetRegion = Commands.CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingRegion>(dataTransfer.TargetRegion);
                sourceVariable = Commands.CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(dataTransfer.SourceVariable);
                targetVariable = Commands.CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingVariable>(dataTransfer.TargetVariable);
            }
            catch (DataEntityNotFoundException)
            {
                dataTransfer.Errors.Add("OutdatedCDI", "Data transfer contains references to participants, regions, or variables that are no longer available in System Coupling system.");
                return false;
            }

            // The checks below run in a fixed order and return at the first failure, so one call
            // adds at most one error. The order is source participant, region and variable, then
            // the target side.
            var sourceParticipantHasOutputs = false;
            var sourceRegionFound = false;
            // A single pass over the participant's regions answers two questions. Does any region
            // offer output variables, and is the chosen source region, matched by InternalName,
            // one of them?
            foreach (var region in sourceParticipant.Regions)
            {
                if (region.OutputVariableNames != null && region.OutputVariableNames.Count > 0)
                {
                    sourceParticipantHasOutputs = true;
                }
                if (region.InternalName == sourceRegion.InternalName)
                {
                    sourceRegionFound = true;
                }
            }
            if (!sourceParticipantHasOutputs)
            {
                dataTransfer.Errors.Add("SourceParticipant", Message.Format("Invalid source participant: {0}.", sourceParticipant.DisplayText));
                return false;
            }
            if (!sourceRegionFound)
            {
                dataTransfer.Errors.Add("SourceRegion", Message.Format("Source participant ({0}) does not have the specified source region ({1}).", sourceParticipant.DisplayText, sourceRegion.DisplayText));
                return false;
            }
            // The chosen region itself must list at least one output. Example: region A has
            // outputs and region B has none; choosing B passes the two checks above and fails
            // here.
            if (sourceRegion.OutputVariableNames == null || sourceRegion.OutputVariableNames.Count < 1)
            {
                dataTransfer.Errors.Add("SourceRegion", Message.Format("Invalid source region: {0}.", sourceRegion.DisplayText));
                return false;
            }

            var sourceVarFound = false;
            // The source variable must be one of the participant's variables, matched by
            // InternalName.
            foreach (var variable in sourceParticipant.Variables)
            {
                if (variable.InternalName == sourceVariable.InternalName)
                {
                    sourceVarFound = true;
                }
            }
            if (!sourceVarFound)
            {
                dataTransfer.Errors.Add("SourceVariable", Message.Format("Source participant ({0}) does not have the specified source variable ({1}).", sourceParticipant.DisplayText, sourceVariable.DisplayText));
                return false;
            }

            // The flag is reused for a second membership test: the variable's internal name must
            // appear in the region's OutputVariableNames. Example: region outputs ["X"] with
            // source variable "Y" gives the "Source region … does not have" error.
            sourceVarFound = false;
            if (sourceRegion.OutputVariableNames != null)
            {
                foreach (var variableName in sourceRegion.OutputVariableNames)
                {
                    if (variableName == sourceVariable.InternalName)
                    {
                        sourceVarFound = true;
                    }
                }
            }
            if (!sourceVarFound)
            {
                dataTransfer.Errors.Add("SourceVariable", Message.Format("Source region ({0}) does not have the specified source variable ({1}).", sourceRegion.DisplayText, sourceVariable.DisplayText));
                return false;
            }

            // The target side mirrors the source checks, using InputVariableNames in place of
            // OutputVariableNames.
            var targetParticipantHasInputs = false;
            var targetRegionFound = false;
            foreach (var region in targetParticipant.Regions)
            {
                if (region.InputVariableNames != null && region.InputVariableNames.Count > 0)
                {
                    targetParticipantHasInputs = true;
                }
                if (region.InternalName == targetRegion.InternalName)
                {
                    targetRegionFound = true;
                }
            }

            if (!targetParticipantHasInputs)
            {
                dataTransfer.Errors.Add("TargetParticipant", Message.Format("Invalid target participant: {0}.", targetParticipant.DisplayText));
                return false;
            }
            if (!targetRegionFound)
            {
                dataTransfer.Errors.Add("TargetRegion", Message.Format("Target participant ({0}) does not have the specified target region ({1}).", targetParticipant.DisplayText, targetRegion.DisplayText));
                return false;
            }
            // The chosen target region must accept at least one input variable.
            if (targetRegion.InputVariableNames == null || targetRegion.InputVariableNames.Count < 1)
            {
                dataTransfer.Errors.Add("TargetRegion", Message.Format("Invalid target region: {0}", targetRegion.DisplayText));
                return false;
            }
            
            var targetVarFound = false;
            // The target variable must be one of the target participant's variables, matched by
            // InternalName.
            foreach (var variable in targetParticipant.Variables)
            {
                if (variable.InternalName == targetVariable.InternalName)
                {
                    targetVarFound = true;
                }
            }
            if (!targetVarFound)
            {
                dataTransfer.Errors.Add("TargetVariable", Message.Format("Target participant ({0}) does not have specified target variable ({1}).", targetParticipant.DisplayText, targetVariable.DisplayText));
                return false;
            }
            
            // The flag is reused for the second test: the target variable's internal name must
            // appear in the region's InputVariableNames.
            targetVarFound = false;
            if (targetRegion.InputVariableNames != null)
            {
                foreach (var variableName in targetRegion.InputVariableNames)
                {
                    if (variableName == targetVariable.InternalName)
                    {
                        targetVarFound = true;
                    }
                }
            }
            if (!targetVarFound)
            {
                dataTransfer.Errors.Add("TargetVariable", Message.Format("Target region ({0}) does not have specified target variable ({1}).", targetRegion.DisplayText, targetVariable.DisplayText));
                return false;
            }

            // Reached only when every participant, region and variable membership check has
            // passed.
            return true;
        }

        /// <summary>
        /// Determine whether a data transfer has source participant, target participant, source region, target region, source variable, and target variable set.
        /// </summary>
        /// <param name="otherTransfer">Data transfer to check.</param>
        /// <returns><c>true</c> if the data transfer has source participant, target participant, source region, target region, source variable, and target variable set; <c>false</c> otherwise.</returns>
        private static Boolean DataTransferSourcesTargetsFilled(DataTransferEntity otherTransfer)
        {
            // The scanning rules use this to ignore peers that are still being set up. A null
            // transfer, or any one unset reference, counts as not filled.
            if (otherTransfer != null && otherTransfer.SourceParticipant != null && otherTransfer.TargetParticipant != null && otherTransfer.SourceRegion != null && otherTransfer.TargetRegion != null && otherTransfer.SourceVariable != null && otherTransfer.TargetVariable != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Determine whether the target participant is a static data participant.
        /// </summary>
        /// <param name="targetParticipantReference">Reference to the target participant to check.</param>
        /// <returns><c>true</c> if alpha features are enabled and the target participant is a static data participant; <c>false</c> otherwise.</returns>
        private static Boolean StaticTargetCheck(DataReference targetParticipantReference)
        {
            // The default is false, so the thermal rules rely on the "TBULK" name test unless this
            // returns true.
            var result = false;
            // Only consulted when Utilities.AlphaFeatures() is true. With it off, a static
            // participant never qualifies here.
            if (Utilities.AlphaFeatures())
            {
                // This bind has no catch, so an unresolvable participant reference raises out of
                // this helper to its caller.
                var targetParticipant = Commands.CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingParticipant>(targetParticipantReference);
                // This is a type test, so subclasses of SystemCouplingStaticDataParticipant also
                // qualify.
                if (targetParticipant is SystemCouplingStaticDataParticipant)
                {
                    result = true;
                }
            }
            return result;
        }
        #endregion
    }
}
