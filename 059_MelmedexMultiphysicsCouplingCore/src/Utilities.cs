namespace Melmedex.MultiphysicsCoupling.Core
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Text.RegularExpressions;

    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
    using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;
    using Melmedex.Core;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Locale;
    using Melmedex.MultiphysicsCoupling.Core.Commands;
    using Melmedex.MultiphysicsCoupling.Core.Core;
    using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
    using Melmedex.MultiphysicsCoupling.Core.Queries;
    using Melmedex.MultiphysicsCoupling.Core.Rules;
    using Melmedex.ProjectSchematic;
    using Melmedex.ProjectSchematic.Queries;
    using Melmedex.Utilities;
    using Melmedex.Utilities.Collections;

    using Microsoft.Win32;


    #endregion

    /// <summary>
    /// The Utility class for MultiphysicsCoupling.Core.dll
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Check whether the region exists in ACP
        /// </summary>
        /// <param name="region">The System Coupling region</param>
        /// <returns>true if it is valid, otherwise false</returns>
        public static bool IsValidTopology(SystemCouplingRegion region)
        {
            XmlValidationHandler validator = XmlValidationHandler.GetInstance();
            bool isValid = validator.IsValidTopology(region);
            return isValid;
        }

        /// <summary>
        /// Check whether the variable exists in ACP
        /// </summary>
        /// <param name="variable">The system coupling variable</param>
        /// <returns>true if it is valid, otherwise false</returns>
        public static bool IsValidCouplingVariable(SystemCouplingVariable variable)
        {
            XmlValidationHandler validator = XmlValidationHandler.GetInstance();
            bool isValid = validator.IsValidPhysicalType(variable);

            if (!isValid)
            {
                return false;
            }

            return isValid;
        }

        /// <summary>
        /// Returns the system DataReference given a component's container DataReference
        /// </summary>
        /// <param name="container">The component's container DataReference</param>
        /// <returns>The system DataReference</returns>
        public static DataReference TryGetSystemReferenceFromContainerReference(DataContainerReference container)
        {
            // Any failure while resolving the component or its system gives null, the same result
            // as a container with no component.
            try
            {
                var components = GetComponentsForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, container, false);
                // Only the first component of the container is used; an empty result leaves the
                // system reference null.
                var componentReference = components.TryFirst();
                DataReference systemReference = null;
                if (componentReference != null)
                {
                    systemReference = GetSystemForComponentQuery.InvokeAndWait(
                                CurrentContext.AsQueryContext, componentReference);
                }

                return systemReference;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Invalidates the CoupledUpdate information of coupled clients of the given container
        /// </summary>
        /// <param name="containerReference">The container whose coupled clients' CoupledUpdate information must be invalidated</param>
        public static void InvalidateCoupledClients(DataContainerReference containerReference)
        {
            ReadOnlyCollection<DataContainerReference> coupledClients =
                GetCoupledClientContainersQuery.InvokeAndWait(CurrentContext.AsQueryContext, containerReference);
            // Each coupled client gets its own command, with its own container passed as the
            // "Container" argument.
            foreach (var coupledClient in coupledClients)
            {
                var args = new ArgumentDictionary { { "Container", coupledClient } };
                CurrentContext.AsCommandContext.InvokeMethodAndWait(
                    coupledClient,
                    SCConstants.SystemCouplingClientCommands.InvalidateCoupledUpdate,
                    args);
            }
        }

        /// <summary>
        /// Tells if the restarts are supported or not.
        /// Currently with beta feature participant, restart is not supported.
        /// </summary>
        /// <param name="container">coupling setup/solution container</param>
        /// <returns>true if all participants support restarts</returns>
        public static bool RestartsSupported(DataObjectContainer container)
        {
            // Starts as true, so a container with no participants counts as supporting restarts.
            bool restartFeatures = true;

            // Get Participants
            ReadOnlyCollection<SystemCouplingParticipant> participants = container.GetDataObjectsByType<SystemCouplingParticipant>();
            foreach (SystemCouplingParticipant one in participants)
            {
                // One participant without restart support is enough, so the loop stops at the
                // first one found.
                if (one.SupportsRestarts == false)
                {
                    restartFeatures = false;
                    break;
                }
            }

            return restartFeatures;
        }

        /// <summary>
        /// Generic function to check validity of the setup
        /// </summary>
        /// <param name="container">Coupling container</param>
        /// <returns>Validity of the setup</returns>
        public static State ValidateSetup(DataContainerReference container)
        {
            // A container that is not a DataObjectContainer becomes null here and is passed on as
            // null to the overload.
            DataObjectContainer container1 = CurrentContext.AsQueryContext.Project.GetContainerObject(container, SCConstants.MagicKey) as DataObjectContainer;
            return ValidateSetup(container1);
        }

        /// <summary>
        /// Generic function to check validity of the setup
        /// </summary>
        /// <param name="container">Coupling container</param>
        /// <returns>Validity of the setup</returns>
        public static State ValidateSetup(DataObjectContainer container)
        {
            AnalysisSettingsEntity analysisSettings =
                container.GetDataObjectsByType<AnalysisSettingsEntity>().TryFirst();
            // A missing analysis settings object counts the same as one that is not Fine.
            if (analysisSettings == null || analysisSettings.ObjectState != State.Fine)
            {
                return State.NeedsAttention;
            }

            // Check region selection, variable selection and fluid-solid link settings in Data Transfer add-in
            if (SCRulesManager.GetInstance().ValidateDataTransfers(container.ContainerReference, new List<string>(), new List<string>()) != State.Fine)
            {
                return State.NeedsAttention;
            }

            var resultsCntrl = container.GetDataObjectsByType<IntermediateResultFilesOutputControls>().TryFirst();
            // The output controls are optional: a missing object passes, and only one present but
            // not Fine fails the setup.
            if (resultsCntrl != null && resultsCntrl.ObjectState != State.Fine)
            {
                return State.NeedsAttention;
            }

            var participantConnections = container.GetDataObjectsByType<ParticipantConnectionsDataObject>().TryFirst();
            // TryFirst may give null here, and unlike the checks above this one dereferences the
            // result without testing it.
            if (participantConnections.RefreshResult == RefreshOperationResult.RefreshFailedNonAXDTFile)
            {
                return State.NeedsAttention;
            }

            return State.Fine;
        }

        /// <summary>
        /// Tells if the Validation checks need to be done or not.
        /// </summary>
        /// <returns>true if validation is disabled</returns>
        public static bool ValidationDisabled()
        {
            string environmentVariable = Environment.GetEnvironmentVariable("MELMEDEX_SC_DISABLE_UI_VALIDATION");
            // Only the exact value "1" disables validation; "true", "yes" or " 1" leave validation
            // on.
            if (environmentVariable != null && environmentVariable == "1")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks if the two data tranfers match or not
        /// </summary>
        /// <param name="entity1">first data transfer</param>
        /// <param name="entity2">second data transfer</param>
        /// <returns>true if they match</returns>
        public static bool Match(DataTransferEntity entity1, DataTransferEntity entity2)
        {
            // The same instance always matches itself, without reading any of its members.
            if (object.ReferenceEquals(entity1, entity2))
            {
                return true;
            }

            // All six ends are compared by reference, so two transfers built on equal but distinct
            // participant, region or variable objects do not match.
            if (!object.ReferenceEquals(entity1.SourceParticipant, entity2.SourceParticipant) ||
                !object.ReferenceEquals(entity1.SourceRegion, entity2.SourceRegion) ||
                !object.ReferenceEquals(entity1.SourceVariable, entity2.SourceVariable) ||
                !object.ReferenceEquals(entity1.TargetParticipant, entity2.TargetParticipant) ||
                !object.ReferenceEquals(entity1.TargetRegion, entity2.TargetRegion) ||
                !object.ReferenceEquals(entity1.TargetVariable, entity2.TargetVariable))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks if the two data tranfers have duplicate targets or not
        /// </summary>
        /// <param name="entity1">first data transfer</param>
        /// <param name="entity2">second data transfer</param>
        /// <returns>true if they match</returns>
        public static bool TargetMatch(DataTransferEntity entity1, DataTransferEntity entity2)
        {
            // Only the target end is compared; two transfers from different sources into the same
            // participant, region and variable count as duplicates.
            if (object.ReferenceEquals(entity1, entity2))
            {
                return true;
            }

            if (!object.ReferenceEquals(entity1.TargetParticipant, entity2.TargetParticipant) ||
                !object.ReferenceEquals(entity1.TargetRegion, entity2.TargetRegion) ||
                !object.ReferenceEquals(entity1.TargetVariable, entity2.TargetVariable))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check for duplicate/parallel data transfers
        /// </summary>
        /// <param name="dataTransfers">The list of all data transfers</param>
        /// <param name="duplicateDataTransfers">If any, the duplicate data transfers that we found</param>
        /// <returns>Whether or not all data transfer targets are unique</returns>
        public static bool AllDataTransferTargetsAreUnique(List<DataTransferEntity> dataTransfers, out List<List<DataTransferEntity>> duplicateDataTransfers)
        {
            // The work runs on a copy, so the caller's list is left unchanged while matched
            // transfers are removed.
            List<DataTransferEntity> transfers = new List<DataTransferEntity>(dataTransfers);
            duplicateDataTransfers = new List<List<DataTransferEntity>>();

            for (int i = 0; i < transfers.Count; i++)
            {
                DataTransferEntity transfer = transfers[i];
                // The predicate captures the transfer for this pass; FindAll always includes the
                // transfer itself, so a transfer with no twin gives a count of 1.
                Predicate<DataTransferEntity> dtMatcher = delegate(DataTransferEntity entity)
                {
                    return Utilities.TargetMatch(transfer, entity);
                };
                // Example: with targets A, B, A, C, the pass at i = 0 finds both A transfers and
                // removes them, leaving B, C.
                var matchingTransfers = transfers.FindAll(dtMatcher);
                if (matchingTransfers.Count > 1)
                {
                    // Add these transfers to the list of duplicate transfers
                    // Remove them from the transfers list
                    duplicateDataTransfers.Add(matchingTransfers);
                    foreach (var matchingTransfer in matchingTransfers)
                    {
                        // Every member of the group is removed, so a transfer is never reported in
                        // two groups.
                        transfers.Remove(matchingTransfer);
                    }

                    // The element at i was removed, so i is stepped back and the loop increment
                    // brings it back to the same index, which now holds the next unchecked
                    // transfer.
                    i--;
                }
            }

            // Each group holds at least two transfers; an empty input list gives no groups and
            // returns true.
            return duplicateDataTransfers.Count == 0;
        }

        /// <summary>
        /// Checks if all data transfers are suppressed
        /// </summary>
        /// <param name="dataTransfers">list of data transfers</param>
        /// <returns>true if suppressed, otherwise false</returns>
        public static bool AllDataTransfersAreSuppressed(ReadOnlyCollection<DataTransferEntity> dataTransfers)
        {
            // An empty collection returns true, so "all suppressed" also holds when there are no
            // transfers.
            foreach (var one in dataTransfers)
            {
                if (one.IsSuppressed == false)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks whether all of the upstream containers are updated or not.
        /// </summary>
        /// <param name="container">The container for which to check upstream containers</param>
        /// <returns>Whether or not the upstream containers are updated</returns>
        public static bool UpstreamAreContainersUptoDate(DataContainerReference container)
        {
            SourceContainerDictionary sourceContainers =
                ProjectSchematicHelper.GetModifiedUpstreamContainers(
                    CurrentContext.AsQueryContext,
                    container);
            return ContainerAreUptoDate(sourceContainers);
        }

        /// <summary>
        /// Check whether the containers are upto date
        /// </summary>
        /// <param name="modifiedUpstreamContainers">containers to check up to date</param>
        /// <returns>true if all are upto date, otherwise false</returns>
        public static bool ContainerAreUptoDate(SourceContainerDictionary modifiedUpstreamContainers)
        {
            // A null dictionary counts as up to date, the same as an empty one.
            if (modifiedUpstreamContainers != null)
            {
                foreach (var kvp in modifiedUpstreamContainers)
                {
                    // Every container under every key must be Fine; the first one that is not ends
                    // the check.
                    foreach (DataContainerReference dataContainer in kvp.Value)
                    {
                        if (Addin.GetComponentState(dataContainer) != State.Fine)
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the convergence chart containing the chart
        /// </summary>
        /// <param name="chart">The chart to search for</param>
        /// <param name="container">The container in which the chart lies</param>
        /// <returns>The convergence chart containing the chart</returns>
        public static ConvergenceChartEntity GetContainingConvergenceChartEntity(DataReference chart, DataContainerReference container)
        {
            // A null chart returns null before the container is looked up.
            if (chart == null)
            {
                return null;
            }

            DataObjectContainer solutionEntity = CurrentContext.AsQueryContext.Project.
                GetContainerObject(container, SCConstants.MagicKey) as DataObjectContainer;
            var convergenceChartEntities = solutionEntity.GetDataObjectsByType<ConvergenceChartEntity>();
            foreach (var chartEntity in convergenceChartEntities)
            {
                // Charts are matched by reference identity, not by value.
                if (object.ReferenceEquals(chartEntity.Chart, chart))
                {
                    return chartEntity;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the upstream container from the participant
        /// </summary>
        /// <param name="participant">The participant data reference</param>
        /// <returns>The upstream container</returns>
        public static DataContainerReference GetUpstreamContainerFromParticipant(DataReference participant)
        {
            // Using participant DataReference, we can figure out the upstream container.
            // Attempt1 - If participant is not on setup or solution, the upstream container is the container of the participant
            // Attempt2 - Otherwise the participant is found in the UpstreamMpcParticipantData of the coupling container
            DataContainerReference partContainer = participant.Container;
            // A participant in any container other than the coupling Setup or Solution already
            // lives in its upstream system, so its own container is the answer.
            if (partContainer.Type != "Melmedex.MultiphysicsCoupling.Core.Addin:Setup" && partContainer.Type != "Melmedex.MultiphysicsCoupling.Core.Addin:Solution")
            {
                return partContainer;
            }

            DataContainerReference dataContainer = participant.Container;
            DataObjectContainer m_dataContainer;
            // The read lock spans both the lookup of the connections object and the walk over its
            // entries.
            using (var readlock = CurrentContext.AsQueryContext.ContainerReadLock(dataContainer))
            {
                m_dataContainer = CurrentContext.AsQueryContext.Project.GetContainerObject(dataContainer, SCConstants.MagicKey) as DataObjectContainer;
                ParticipantConnectionsDataObject pcEntity =
                m_dataContainer.GetDataObjectsByType<ParticipantConnectionsDataObject>().First();
                foreach (var upstrPart in pcEntity.UpstreamMpcParticipantData)
                {
                    // The upstream container is the key whose value is this participant; when
                    // there is no such entry the method returns null.
                    if (upstrPart.Value == participant)
                    {
                        return upstrPart.Key;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the upstream system for the participant.
        /// </summary>
        /// <param name="participant">Dataref for the participant.</param>
        /// <returns>The upstream system DataReference.</returns>
        public static DataReference GetUpstreamSystemFromParticipant(DataReference participant)
        {
            DataContainerReference upstreamContainer = GetUpstreamContainerFromParticipant(participant);
            if (upstreamContainer != null)
            {
                // As with the container lookup above, only the first component of the upstream
                // container is used.
                var upstreamComponent = GetComponentsForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, upstreamContainer, false);
                if (upstreamComponent != null && upstreamComponent.Count > 0)
                {
                    DataReference componentRef = ListOperations.First(upstreamComponent);
                    if (componentRef != null)
                    {
                        var upstreamSystem = GetSystemForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, componentRef);
                        return upstreamSystem;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Check for any beta feature
        /// </summary>
        /// <param name="setupContainerObject">The setup container object for which to check for beta features</param>
        /// <returns>A list of the beta features we found</returns>
        public static List<string> CheckForBetaFeatures(DataObjectContainer setupContainerObject)
        {
            // The list is always returned empty, so callers find no beta features.
            List<string> types = new List<string>();

            return types;
        }

        /// <summary>
        /// Tells if the solver is structural MAPDL or not
        /// </summary>
        /// <param name="participant">Dataref for the participant</param>
        /// <returns>true for MAPDL, otherwise false</returns>
        public static bool IsUpstreamSystemStructuralMAPDL(DataReference participant)
        {
            string solverPhysics = string.Empty;
            string solverName = string.Empty;
            DataContainerReference upstreamContainer = Utilities.GetUpstreamContainerFromParticipant(participant);
            if (upstreamContainer != null)
            {
                SystemPropertyDictionary systemProperty =
                    GetSystemPropertiesForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, upstreamContainer, null);
                // Only "PhysicsType" is checked for presence and length; "SolverType" is then read
                // at index 0 with no check of its own.
                if (systemProperty != null &&
                    systemProperty.ContainsKey("PhysicsType") && systemProperty["PhysicsType"].Count > 0)
                {
                    solverPhysics = systemProperty["PhysicsType"][0];
                    solverName = systemProperty["SolverType"][0];
                }
            }

            // Both values start empty, so a participant with no upstream container or no physics
            // property returns false.
            if (solverPhysics == "Structural" && solverName == "MELMEDEX")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the display name of a participant
        /// </summary>
        /// <param name="solnContainer">The coupling solution container</param>
        /// <param name="internalName">The internal name of the participant</param>
        /// <returns>The display name</returns>
        public static string GetParticipantDisplayName(DataContainerReference solnContainer, string internalName)
        {
            string displayText = internalName;
            // Without a setup container the internal name is given back as the display name.
            DataContainerReference setupContainer = CommandUtilities.GetOtherCouplingContainer(solnContainer, SCConstants.ViewType.Setup);
            if (setupContainer == null)
            {
                return displayText;
            }

            DataReference connectionsEntityRef = QueryHelper.GetDataReferenceFromContainer(CurrentContext.AsQueryContext, setupContainer, "CouplingPartcipantConnectionsDataObject");
            var conEntity = CurrentContext.AsQueryContext.Project.Bind<ParticipantConnectionsDataObject>(connectionsEntityRef);
            DataReferenceSet participants = conEntity.GetParticipants();
            foreach (var participantRef in participants)
            {
                var participant = CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingParticipant>(participantRef);
                // The first participant whose internal name matches wins; when none matches the
                // internal name is returned unchanged.
                if (participant != null && participant.InternalName == internalName)
                {
                    displayText = participant.DisplayText;
                    break;
                }
            }

            return displayText;
        }

        /// <summary>
        /// Returns the available variables
        /// </summary>
        /// <param name="solnContainer">The solution for which the available variables are required</param>
        /// <returns>The available variables</returns>
        public static string[] GetAvailableVariables(DataContainerReference solnContainer)
        {
            var component = CouplingComponentsFactory.Instance.GetComponent(solnContainer) as CouplingSolutionComponent;
            // The result file is read only when its path is set and the file exists; otherwise the
            // method returns null.
            if (component != null && component.FilesHandler.ResultFile.Path != null && File.Exists(component.FilesHandler.ResultFile.Path))
            {
                try
                {
                    // An IOException while reading gives null, the same result as a missing file,
                    // so callers must handle null.
                    return component.FilesHandler.ResultFile.GetChartableDataNames();
                }
                catch (IOException)
                {
                }
            }

            return null;
        }

        /// <summary>
        /// Close the result file of the solution
        /// </summary>
        /// <param name="solnContainer">The solution container</param>
        public static void CloseResultFile(DataContainerReference solnContainer)
        {
            var component = CouplingComponentsFactory.Instance.GetComponent(solnContainer) as CouplingSolutionComponent;
            if (component != null && component.FilesHandler.ResultFile.Path != null && File.Exists(component.FilesHandler.ResultFile.Path))
            {
                try
                {
                    // An IOException while closing is ignored, and a missing file means nothing is
                    // closed.
                    component.FilesHandler.ResultFile.CloseResultFile();
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>
        /// Validate the display name entered by the user
        /// </summary>
        /// <typeparam name="T">The type of the underlying data object</typeparam>
        /// <param name="container">The data object container</param>
        /// <param name="dataEntity">The underlying data entity</param>
        /// <param name="displayText">The enterd display name</param>
        /// <param name="autoRename">True if auto rename is enabled</param>
        /// <param name="checkAllEntitiesInContainer">
        /// If true check the entire list, else only compute the existing names list.
        /// </param>
        /// <param name="existingDisplayNames">The list of all existing display names</param>
        /// <returns>A valid display name</returns>
        public static string ValidateDisplayName<T>(DataObjectContainer container, T dataEntity, string displayText, bool autoRename, bool checkAllEntitiesInContainer, List<string> existingDisplayNames)
            where T : DataObject
        {
            // Null and empty names are rejected here; names made only of whitespace are rejected
            // by the loop below with the same message.
            if (string.IsNullOrEmpty(displayText))
            {
                throw new InvalidOperationException(Message.Format("Name cannot be empty."));
            }

            bool isStringWhiteSpace = true;
            for (int index = 0; index < displayText.Length; index++)
            {
                if (char.IsWhiteSpace(displayText[index]) == false)
                {
                    isStringWhiteSpace = false;
                    break;
                }
            }

            if (isStringWhiteSpace == true)
            {
                throw new InvalidOperationException(Message.Format("Name cannot be empty."));
            }

            // When true, the caller's existingDisplayNames is replaced by the names of all other
            // entities of type T, leaving out dataEntity itself by reference so an unchanged name
            // does not clash with itself.
            if (checkAllEntitiesInContainer)
            {
                existingDisplayNames = new List<string>();
                ReadOnlyCollection<T> entities = container.GetDataObjectsByType<T>();
                foreach (var one in entities)
                {
                    if (object.ReferenceEquals(dataEntity, one) == false)
                    {
                        existingDisplayNames.Add(one.DisplayText);
                    }
                }
            }

            // The match is exact and case-sensitive, and when checkAllEntitiesInContainer is false
            // a null list here throws.
            if (existingDisplayNames.IndexOf(displayText) != -1)
            {
                if (!autoRename)
                {
                    throw new InvalidOperationException(Message.Format("Name {0} already exists.", displayText));
                }

                // Matches names of the form "identifier(n)" so that earlier twins of the same base
                // name are found.
                Regex regexStandardTwin = new Regex(@"(?<identifier>.+)\((?<index>\d+)\)");
                List<int> indices = new List<int>();
                foreach (string name in existingDisplayNames)
                {
                    Match match = regexStandardTwin.Match(name);
                    if (match.Success && match.Groups["identifier"].Value == displayText)
                    {
                        // The index group holds only digits, so parsing can still fail when the
                        // number is too large for an int.
                        indices.Add(int.Parse(match.Groups["index"].Value, CultureInfo.InvariantCulture));
                    }
                }

                indices.Sort();
                // The highest existing index plus one is used. Example: for "Chart" with
                // "Chart(2)" and "Chart(5)" present, the result is "Chart(6)"; with no twins
                // present, the result is "Chart(2)".
                int twinIndex = (indices.Count != 0) ? indices[indices.Count - 1] : 1;
                // The new name is not checked against the list a second time.
                displayText = displayText + '(' + ++twinIndex + ')';
            }

            return displayText;
        }

        /// <summary>
        /// Returns all ChartVariables for the source and target participants along with their ChartableQuantity
        /// </summary>
        /// <param name="context">Context on which calls to Project will be made</param>
        /// <param name="dataTransfer">The dataTransfer object to find variables for</param>
        /// <returns>The DataReferences of all ChartVariables under source and target participant besides Applied ChartableQuantity</returns>
        public static List<DataReference> GetDataTransferChartVariables(IProtectedContext context, DataReference dataTransfer)
        {
            List<DataReference> chartDataNames = new List<DataReference>();
            var transferEntity = context.Project.TryBind<DataTransferEntity>(dataTransfer);
            // TryBind may give null, and transferEntity is used here without a null check.
            if (transferEntity.TargetParticipant == null || transferEntity.SourceParticipant == null)
            {
                return chartDataNames;
            }

            string sourceInternalName, targetInternalName, transferName;
            var sourceParticipant = context.Project.TryBind<SystemCouplingParticipant>(transferEntity.SourceParticipant);
            var targetParticipant = context.Project.TryBind<SystemCouplingParticipant>(transferEntity.TargetParticipant);
            // The lock covers only the reads of the names; the binds above it run outside the
            // lock.
            using (context.ContainerReadLock(dataTransfer.Container))
            {
                transferName = transferEntity.Name;
                sourceInternalName = sourceParticipant.InternalName;
                targetInternalName = targetParticipant.InternalName;
            }

            var solutionContainer = CommandUtilities.GetOtherCouplingContainer(dataTransfer.Container, SCConstants.ViewType.Solution);
            ReadOnlyCollection<DataReference> chartDataVariables;
            // Only the list of references is read under this lock; each property read below takes
            // the lock again.
            using (context.ContainerReadLock(solutionContainer))
            {
                chartDataVariables = context.Project.GetDataReferencesByType(solutionContainer, SCConstants.MultiphysicsCouplingEntityTypes.ChartVariable);
            }

            foreach (DataReference variable in chartDataVariables)
            {
                string qualifiedName;
                using (context.ContainerReadLock(solutionContainer))
                {
                    qualifiedName = (string)context.Project.GetProperty(variable, "QualifiedName");
                }

                // A qualified name must have at least three parts separated by ':' to count. The
                // first part must be the source or target internal name, and the second must be
                // the transfer name.
                string[] variableNameSplit = qualifiedName.Split(':');
                if (variableNameSplit.Length > 2)
                {
                    if (variableNameSplit[0] == sourceInternalName || variableNameSplit[0] == targetInternalName)
                    {
                        // The variable is present on the source/target participant
                        // Check if its variable name is the same too.
                        if (variableNameSplit[1] == transferName)
                        {
                            chartDataNames.Add(variable);
                        }
                    }
                }
            }

            return chartDataNames;
        }

        /// <summary>
        /// Get available chacrtable data for source/target participants of a data transfer
        /// </summary>
        /// <param name="context">Context on which calls to Project will be made</param>
        /// <param name="dataTransfer">The dataTransfer object to find variables for</param>
        /// <returns>The names of chartable variables for the data transfer</returns>
        public static List<string> GetDataTransferChartableData(IProtectedContext context, DataReference dataTransfer)
        {
            List<string> chartDataNames = new List<string>();
            var transferEntity = context.Project.TryBind<DataTransferEntity>(dataTransfer);
            if (transferEntity.TargetParticipant == null || transferEntity.SourceParticipant == null)
            {
                return chartDataNames;
            }

            string sourceInternalName, targetInternalName, transferName;
            var sourceParticipant = context.Project.TryBind<SystemCouplingParticipant>(transferEntity.SourceParticipant);
            var targetParticipant = context.Project.TryBind<SystemCouplingParticipant>(transferEntity.TargetParticipant);
            using (context.ContainerReadLock(dataTransfer.Container))
            {
                transferName = transferEntity.Name;
                sourceInternalName = sourceParticipant.InternalName;
                targetInternalName = targetParticipant.InternalName;
            }

            var solutionContainer = CommandUtilities.GetOtherCouplingContainer(dataTransfer.Container, SCConstants.ViewType.Solution);
            // A null result, meaning no result file or a read error, gives an empty list.
            string[] availableVariables = GetAvailableVariables(solutionContainer);
            if (availableVariables != null)
            {
                foreach (string variable in availableVariables)
                {
                    string[] variableNameSplit = variable.Split(':');
                    // Names with three or more parts belong to a participant; names with exactly
                    // two parts are convergence values that start with the transfer name.
                    if (variableNameSplit.Length > 2)
                    {
                        if (variableNameSplit[0] == sourceInternalName || variableNameSplit[0] == targetInternalName)
                        {
                            // The variable is already chartable (i.e Participant to Participant)
                            // Check if its variable name is the same too.
                            if (variableNameSplit[1] == transferName)
                            {
                                chartDataNames.Add(variable);
                                // continue skips the two-part check, which could never match a
                                // name with three or more parts anyway.
                                continue;
                            }
                        }
                    }

                    if (variableNameSplit.Length == 2)
                    {
                        // Its Convergence Property
                        // Check if the variable belongs to the data transfer
                        if (variableNameSplit[0] == transferName)
                        {
                            chartDataNames.Add(variable);
                        }
                    }
                }
            }

            return chartDataNames;
        }

        /// <summary>
        /// Tells if alpha features are enabled through the environment
        /// </summary>
        /// <returns>True if alpha features are enabled</returns>
        public static bool AlphaFeatures()
        {
            bool useAlphaFeatures = false;
            string environmentVariable = Environment.GetEnvironmentVariable("MELMEDEX_SC_ALPHA_FEATURES");
            // As with ValidationDisabled, only the exact value "1" turns these features on.
            if (environmentVariable != null && environmentVariable == "1")
            {
                useAlphaFeatures = true;
            }

            return useAlphaFeatures;
        }

        internal static string GetRelativePath(string path, string relativeTo)
        {
            // A null path is returned as null; a null relativeTo makes GetFullPath throw.
            if (path == null)
            {
                return path;
            }

            path = System.IO.Path.GetFullPath(path);
            relativeTo = System.IO.Path.GetFullPath(relativeTo);
            string relativePath = string.Empty;
            // Climbs one directory per step, adding "..", until relativeTo is a prefix of path.
            // The prefix must end at a separator, so "C:\ab" does not count as inside "C:\a". Example: path
            // C:\a\x\f, relativeTo C:\a\y gives "..\x\f".
            while (IsPathUnder(path, relativeTo) == false)
            {
                relativePath = System.IO.Path.Combine(relativePath, "..");
                relativeTo = System.IO.Path.GetDirectoryName(relativeTo);
                // When no common root exists, the climb stops with relativeTo empty, and the
                // result is only the ".." parts without the path itself.
                if (string.IsNullOrEmpty(relativeTo))
                {
                    break;
                }
            }

            relativePath = System.IO.Path.Combine(relativePath, string.IsNullOrEmpty(relativeTo) ? string.Empty : path.Remove(0, relativeTo.Length).TrimStart(System.IO.Path.DirectorySeparatorChar));
            // The prefix removal leaves the leading separator in place, so it is cut off here.
            if (relativePath.StartsWith(System.IO.Path.DirectorySeparatorChar.ToString(), StringComparison.CurrentCulture))
            {
                relativePath = relativePath.Remove(0, System.IO.Path.DirectorySeparatorChar.ToString().Length);
            }

            return relativePath;
        }

        private static bool IsPathUnder(string path, string baseDir)
        {
            if (path.StartsWith(baseDir, StringComparison.CurrentCulture) == false)
            {
                return false;
            }

            return path.Length == baseDir.Length ||
                baseDir.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString(), StringComparison.CurrentCulture) ||
                path[baseDir.Length] == System.IO.Path.DirectorySeparatorChar;
        }

        internal static ConvergenceChartEntity GetChartFromAxis(IQueryContext context, DataReference axis)
        {
            IEnumerable<DataReference> convergenceCharts = context.Project.GetDataReferencesByType(axis.Container, SCConstants.MultiphysicsCouplingEntityTypes.ConvergenceChart);
            foreach (var chartDataRef in convergenceCharts)
            {
                ConvergenceChartEntity convergenceChart = CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(chartDataRef);
                // Returns the first chart that uses the axis for either X or Y.
                if (convergenceChart.AxisX == axis || convergenceChart.AxisY == axis)
                {
                    return convergenceChart;
                }
            }

            return null;
        }

        internal static string AvoidRestartIssuesMessage()
        {
            return Message.Format("System Coupling Solution data exists from prior run. Please use Clear Generated Data on System Coupling Solution Cell to avoid restart issues.");
        }
    }
}
