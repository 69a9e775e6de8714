/*
 * Builds an in-memory XML document that describes a coupled analysis, using the data objects held
 * in a setup container. WriteSystemCouplingInputFile is the single entry point. It creates a fresh
 * document in SCIFile, adds a root element, and then appends the Participants, Analysis, Transfers
 * and ExecutionControl sections in that order. Every helper creates its nodes through SCIFile, so
 * the helpers only work after the entry method has created the document. Participant, region,
 * variable and settings references are resolved through CurrentContext.AsQueryContext.Project. The
 * finished document is returned to the caller and is not saved here.
 */
namespace Melmedex.MultiphysicsCoupling.Core.Core
{
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
    using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
    using Melmedex.Utilities;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Xml;

    /// <summary>
    /// Holds the setup container it reads from and the document it writes into. Each call to
    /// WriteSystemCouplingInputFile rebuilds the whole document from the container's current
    /// contents.
    /// </summary>
    public class SCIWriter
    {
        /// <summary>
        /// Source of every participant, settings, transfer and control object that is written. It
        /// is assigned once in the constructor and only read afterwards.
        /// </summary>
        private readonly DataObjectContainer setupContainer;

        public SCIWriter(DataObjectContainer setupContainer)
        {
            this.setupContainer = setupContainer;
        }
        /// <summary>
        /// Target document shared by all the writing helpers. It is replaced by a new instance at
        /// the start of every WriteSystemCouplingInputFile call, so a reference kept from an
        /// earlier call still points to the older document.
        /// </summary>
        public XmlDocument SCIFile
        {
            get;set;
        }
        /// <summary>
        /// Creates a new document and fills it section by section; the order of the calls sets the
        /// order of the child elements under the root. Analysis settings, sequence controls and
        /// debug controls are taken with ListOperations.First and used without a null check, so the
        /// setup is expected to hold one of each. Expert settings and intermediate output controls
        /// are taken with TryFirst and may be null, and WriteSolutionInformation checks both before
        /// using them.
        /// </summary>
        public XmlDocument WriteSystemCouplingInputFile()
        {
            // A fresh document is required because an XmlDocument accepts only one document
            // element. Appending a second SystemCoupling root to the same document would throw.
            SCIFile = new XmlDocument();
            XmlElement systemCoupling = WriteHeader();
            // Every participant in the container is passed on. Filtering happens later, per
            // participant, on its regions and variables only.
            ReadOnlyCollection<SystemCouplingParticipant> participants = setupContainer.GetDataObjectsByType<SystemCouplingParticipant>();
            WriteParticipantsInformation(systemCoupling, participants);
            AnalysisSettingsEntity analysisSettings = ListOperations.First(setupContainer.GetDataObjectsByType<AnalysisSettingsEntity>());
            WriteAnalysisSettings(systemCoupling, analysisSettings);
            ReadOnlyCollection<DataTransferEntity> dataTransfers = setupContainer.GetDataObjectsByType<DataTransferEntity>();
            WriteDataTransferInformation(systemCoupling, dataTransfers);
            SequenceControlEntity sequenceControls = ListOperations.First(setupContainer.GetDataObjectsByType<SequenceControlEntity>());
            DebugOutputControls debugControls = ListOperations.First(setupContainer.GetDataObjectsByType<DebugOutputControls>());
            ExpertSettingsEntity expertSettings = ListOperations.TryFirst(setupContainer.GetDataObjectsByType<ExpertSettingsEntity>());
            IntermediateResultFilesOutputControls outputControls = ListOperations.TryFirst(setupContainer.GetDataObjectsByType<IntermediateResultFilesOutputControls>());
            WriteSolutionInformation(systemCoupling, sequenceControls, debugControls, expertSettings, outputControls);
            return SCIFile;
        }
        /// <summary>
        /// Returns, in input order, the variables that Utilities.IsValidCouplingVariable accepts;
        /// an empty input gives an empty list. The caller writes the Count attribute from this
        /// filtered list, so the count always matches the number of Variable children written.
        /// </summary>
        private static IList<SystemCouplingVariable> SupportedVariables(IEnumerable<SystemCouplingVariable> variables)
        {
            List<SystemCouplingVariable> variablesSupported = new List<SystemCouplingVariable>();
            foreach (SystemCouplingVariable variable in variables)
            {
                if (Utilities.IsValidCouplingVariable(variable))
                {
                    variablesSupported.Add(variable);
                }
            }
            return (variablesSupported);
        }
        /// <summary>
        /// Returns, in input order, the regions that Utilities.IsValidTopology accepts, so the
        /// Regions Count attribute and the Region children written by WriteInputsForEachParticipant
        /// stay equal.
        /// </summary>
        private static IList<SystemCouplingRegion> SupportedRegions(IEnumerable<SystemCouplingRegion> regions)
        {
            List<SystemCouplingRegion> regionsSupported = new List<SystemCouplingRegion>();
            foreach (SystemCouplingRegion region in regions)
            {
                if (Utilities.IsValidTopology(region))
                {
                    regionsSupported.Add(region);
                }
            }
            return (regionsSupported);
        }
        /// <summary>
        /// Appends to parent a new element with no namespace that holds the given text, and
        /// optionally one attribute and a trailing XML comment. The attribute is set only when its
        /// name is non-empty, and the comment node is added only when the comment is non-empty. For
        /// example, (parent, "Option", "1", "PropType", "int", "0=None") produces &lt;Option
        /// PropType="int"&gt;1&lt;!--0=None--&gt;&lt;/Option&gt;.
        /// </summary>
        private void AddElementAndTextNode(XmlElement parent, string elementID, string text, string attribute, string value, string comment)
        {
            XmlElement e = SCIFile.CreateElement(string.Empty, elementID, string.Empty);
            if (!string.IsNullOrEmpty(attribute))
                e.SetAttribute(attribute, value);
            e.AppendChild(SCIFile.CreateTextNode(text));
            if (!string.IsNullOrEmpty(comment))
                e.AppendChild(SCIFile.CreateComment(comment));
            parent.AppendChild(e);
        }
        /// <summary>
        /// Same as the single-attribute overload, but with up to three attribute name/value pairs;
        /// each pair is applied only when its name is non-empty. It is used for unit-carrying
        /// values, where PropType, UCat and Unt are written together, for example PropType="double"
        /// UCat="Time" Unt="s".
        /// </summary>
        private void AddElementAndTextNode(XmlElement parent, string elementID, string text, string attribute1, string attribute2, string attribute3, string value1, string value2, string value3, string comment)
        {
            XmlElement e = SCIFile.CreateElement(string.Empty, elementID, string.Empty);
            if (!string.IsNullOrEmpty(attribute1))
                e.SetAttribute(attribute1, value1);
            if (!string.IsNullOrEmpty(attribute2))
                e.SetAttribute(attribute2, value2);
            if (!string.IsNullOrEmpty(attribute3))
                e.SetAttribute(attribute3, value3);
            e.AppendChild(SCIFile.CreateTextNode(text));
            if (!string.IsNullOrEmpty(comment))
                e.AppendChild(SCIFile.CreateComment(comment));
            parent.AppendChild(e);
        }
        /// <summary>
        /// Writes the version of system coupling
        /// </summary>
        /// <returns></returns>
        private XmlElement WriteHeader()
        {
            // Creates the document element that every later section hangs from, and returns it so
            // the other writers can append to it.
            XmlElement systemCoupling = SCIFile.CreateElement(string.Empty, "SystemCoupling", string.Empty);
            systemCoupling.SetAttribute("Ver", "1");
            SCIFile.AppendChild(systemCoupling);
            return (systemCoupling);
        }
        /// <summary>
        /// Writes the analysis settings for coupling
        /// </summary>
        /// <param name="systemCoupling"></param>
        /// <param name="settings"></param>
        private void WriteAnalysisSettings(XmlElement systemCoupling, AnalysisSettingsEntity settings)
        {
            // The Analysis element is appended to the root before its children are built. Children
            // added afterwards still land inside it, because AppendChild works on the live node.
            XmlElement analysis = SCIFile.CreateElement(string.Empty, "Analysis", string.Empty);
            analysis.SetAttribute("Ver", "1");
            systemCoupling.AppendChild(analysis);
            XmlElement analysisType = SCIFile.CreateElement(string.Empty, "AnalysisType", string.Empty);
            analysisType.SetAttribute("PropType", "int");
            // The enum is written as its integer value using invariant culture. The same integer
            // is written again as the Step Option further down.
            analysisType.AppendChild(SCIFile.CreateTextNode(((int)settings.AnalysisType).ToString(CultureInfo.InvariantCulture)));
            analysis.AppendChild(analysisType);
            // 0=Automatic, 1=Value Specified
            InitializationType initializationType = (settings.Initialization == InitializationType.RestartStepTime ? InitializationType.ProgramControlled : settings.Initialization);
            // Option is written from the remapped initialization value, so RestartStepTime appears
            // as the ProgramControlled integer. The Time child below, however, tests the original
            // setting, so a restart setting never produces a Time element.
            XmlElement initialization = SCIFile.CreateElement(string.Empty, "Initialization", string.Empty);
            initialization.SetAttribute("Ver", "1");
            AddElementAndTextNode(initialization, "Option", ((int)initializationType).ToString(CultureInfo.InvariantCulture), "PropType", "int", "0=Automatic, 1=Value Specified");
            // An explicit start time is written only for the StartTime choice; with any other
            // choice the Initialization element holds just its Option.
            if (settings.Initialization == InitializationType.StartTime)
            {
                AddElementAndTextNode(initialization, "Time", settings.StartTime.Value.ToString(CultureInfo.InvariantCulture), "PropType", "double", "Initial time of simulation");
            }
            analysis.AppendChild(initialization);
            // The Duration Option is always written. It is followed by a NumberOfSteps child or a
            // Time child depending on the option's value; for any value other than those two, only
            // the Option is written.
            XmlElement duration = SCIFile.CreateElement(string.Empty, "Duration", string.Empty);
            duration.SetAttribute("Ver", "1");
            AddElementAndTextNode(duration, "Option", ((int)settings.DurationDefinedBy).ToString(CultureInfo.InvariantCulture), "PropType", "int", "0=Number of Steps, 1=End Time");
            // The integer 0 corresponds to the number-of-steps choice, matching the "0=Number of
            // Steps" comment that is written into the file.
            if ((int)settings.DurationDefinedBy == 0)
            {
                AddElementAndTextNode(duration, "NumberOfSteps", settings.NumberOfSteps.ToString(CultureInfo.InvariantCulture), "PropType", "int", "This input is only required if Duration Option=0");
            }
            else if (settings.DurationDefinedBy == DurationType.EndTime)
            {
                // Written with unit category Time and unit s, so EndTime is written in seconds.
                AddElementAndTextNode(duration, "Time", settings.EndTime.GetConvertedValue("s").ToString(CultureInfo.InvariantCulture), "PropType", "UCat", "Unt", "double", "Time", "s", "This input is only required if Duration Option=1");
            }
            analysis.AppendChild(duration);
            XmlElement step = SCIFile.CreateElement(string.Empty, "Step", string.Empty);
            step.SetAttribute("Ver", "1");
            // MaximumIterations is written before MinimumIterations, and both are plain integers
            // taken directly from the settings with no range checks here.
            AddElementAndTextNode(step, "MaximumIterations", settings.MaximumIteration.ToString(CultureInfo.InvariantCulture), "PropType", "int", "For single coupling iteration, both MinimumIterations and MaximumIterations should be 1");
            AddElementAndTextNode(step, "MinimumIterations", settings.MinimumIteration.ToString(CultureInfo.InvariantCulture), "PropType", "int", string.Empty);
            // Step size is written only for transient analyses, in seconds. StepSize is read only
            // here, so it may be empty for other analysis types.
            if (settings.AnalysisType == CoupledAnalysisType.Transient)
            {
                AddElementAndTextNode(step, "Size", settings.StepSize.GetConvertedValue("s").ToString(CultureInfo.InvariantCulture), "PropType", "UCat", "Unt", "double", "Time", "s", string.Empty);
            }
            // Step Option reuses the analysis type integer rather than a separate setting. For
            // example, a setup whose AnalysisType has the integer value 1 writes 1 in both
            // AnalysisType and Step/Option.
            AddElementAndTextNode(step, "Option", ((int)settings.AnalysisType).ToString(CultureInfo.InvariantCulture), "PropType", "int", "0=Nondimensional Steps, 1=Step size value specified, (Unsupported: 2=Step size scaled by iteration convergence)");
            analysis.AppendChild(step);
            // The unit system is always the fixed string MKS. The comment argument is a single
            // space, which is non-empty, so a comment node containing one space is added inside
            // the element.
            AddElementAndTextNode(analysis, "UnitSystem", "MKS", "PropType", "string", " ");
        }
        /// <summary>
        /// Writes the transfer settings and mapping settings for data transfer
        /// </summary>
        /// <param name="systemCoupling"></param>
        /// <param name="dataTransfers"></param>
        private void WriteDataTransferInformation(XmlElement systemCoupling, ReadOnlyCollection<DataTransferEntity> dataTransfers)
        {
            // The Transfers element is attached to the root first; its Count attribute is filled
            // in only after the suppressed transfers have been removed.
            XmlElement transfers = SCIFile.CreateElement(string.Empty, "Transfers", string.Empty);
            systemCoupling.AppendChild(transfers);

            // Suppressed transfers are dropped before counting. For example, three transfers with
            // one suppressed give Count="2" and exactly two Transfer children.
            List<DataTransferEntity> exportedTransfers = new List<DataTransferEntity>();
            foreach (DataTransferEntity dataTransfer in dataTransfers)
            {
                if (!dataTransfer.IsSuppressed)
                {
                    exportedTransfers.Add(dataTransfer);
                }
            }

            transfers.SetAttribute("Count", exportedTransfers.Count.ToString(CultureInfo.InvariantCulture));

            // The transfers are written in the order the container returned them, with the
            // suppressed ones skipped.
            foreach (DataTransferEntity dataTransfer in exportedTransfers)
            {
                WriteInputsForEachTransfer(transfers, dataTransfer);
            }
        }
        /// <summary>
        /// Writes the system coupling participant information
        /// </summary>
        /// <param name="systemCoupling"></param>
        /// <param name="participants"></param>
        private void WriteParticipantsInformation(XmlElement systemCoupling, ReadOnlyCollection<SystemCouplingParticipant> participants)
        {
            // Unlike Transfers, the participant Count is the full collection size, because every
            // participant in the container is written with no filter.
            XmlElement participantsElement = SCIFile.CreateElement(string.Empty, "Participants", string.Empty);
            systemCoupling.AppendChild(participantsElement);

            participantsElement.SetAttribute("Count", participants.Count.ToString(CultureInfo.InvariantCulture));

            foreach (SystemCouplingParticipant participant in participants)
            {
                WriteInputsForEachParticipant(participantsElement, participant);
            }
        }
        /// <summary>
        /// Writes the simulation controls
        /// </summary>
        /// <param name="systemCoupling"></param>
        /// <param name="sequenceControls"></param>
        /// <param name="debugControls"></param>
        /// <param name="expertSettings"></param>
        /// <param name="outputControls"></param>
        private void WriteSolutionInformation(XmlElement systemCoupling, SequenceControlEntity sequenceControls, DebugOutputControls debugControls,
                                              ExpertSettingsEntity expertSettings, IntermediateResultFilesOutputControls outputControls)
        {
            // ExecutionControl carries Ver 0, unlike the other versioned sections, which use 1. It
            // receives the co-simulation sequence, the debug output settings, and the optional
            // expert and intermediate-output sections, in that order.
            XmlElement executionControl = SCIFile.CreateElement(string.Empty, "ExecutionControl", string.Empty);
            executionControl.SetAttribute("Ver", "0");
            systemCoupling.AppendChild(executionControl);

            XmlElement coSimulationSequence = SCIFile.CreateElement(string.Empty, "CoSimulationSequence", string.Empty);
            // Count is the number of sequence entries, and the loop below writes one Participant
            // element per entry, so the two always agree.
            coSimulationSequence.SetAttribute("Count", sequenceControls.Sequence.Count.ToString(CultureInfo.InvariantCulture));
            executionControl.AppendChild(coSimulationSequence);

            // Each key of Sequence identifies a participant, and its mapped value is that
            // participant's solution sequence number. Entries are written in the order the keys
            // are enumerated.
            foreach (var control in sequenceControls.Sequence.Keys)
            {
                // The key is resolved to a co-simulation participant so that its InternalName,
                // rather than the key itself, is written as the Name.
                SystemCouplingCoSimulationParticipant participant = CurrentContext.AsQueryContext.Project.TryBind<SystemCouplingCoSimulationParticipant>(control);
                var sequence = sequenceControls.Sequence[control];

                XmlElement participantElement = SCIFile.CreateElement(string.Empty, "Participant", string.Empty);
                participantElement.SetAttribute("Ver", "1");
                coSimulationSequence.AppendChild(participantElement);

                //Name
                AddElementAndTextNode(participantElement, "Name", participant.InternalName, "PropType", "string", null);
                //Solution Sequence
                AddElementAndTextNode(participantElement, "SolutionSequence", sequence.ToString(CultureInfo.InvariantCulture), "PropType", "int", null);
            }

            {
                // Each debug level is resolved from its own setting, where -1 means inherit.
                // Transfer-specific levels fall back to the resolved data-transfer level, and that
                // level falls back to the global level. For example, with Global=2 and
                // DataTransfersLevel=-1, SourceData=-1 is written as 2. With DataTransfersLevel=1
                // instead, the same SourceData is written as 1.
                var debugOutput = SCIFile.CreateElement(string.Empty, "DebugOutput", string.Empty);
                debugOutput.SetAttribute("Ver", "1");
                executionControl.AppendChild(debugOutput);

                var transfers = SCIFile.CreateElement(string.Empty, "Transfers", string.Empty);
                transfers.SetAttribute("Ver", "1");
                debugOutput.AppendChild(transfers);

                // The global level itself is written as given; it is never checked for -1.
                var global = (int)debugControls.GlobalLevel;

                // This resolved value is the fallback for all six transfer-specific settings
                // below, so it must be computed before any of them.
                int debugOptionValues = (int)debugControls.DataTransfersLevel;
                if (debugOptionValues == -1) //if -1 inherit
                    debugOptionValues = global;

                // The Default under Transfers receives the resolved data-transfer level, not the
                // global level.
                int optionValue = debugOptionValues;
                var defaultControl = SCIFile.CreateElement(string.Empty, "Default", string.Empty);
                defaultControl.SetAttribute("PropType", "int");
                transfers.AppendChild(defaultControl);
                var defaultText = SCIFile.CreateTextNode(optionValue.ToString(CultureInfo.InvariantCulture));
                defaultControl.AppendChild(defaultText);

                // SourceData inherits from debugOptionValues, the resolved transfer level, and not
                // directly from the global level.
                optionValue = (int)debugControls.SourceData;
                if (optionValue == -1) //if -1 inherit
                    optionValue = debugOptionValues;

                var sourceData = SCIFile.CreateElement(string.Empty, "SourceData", string.Empty);
                sourceData.SetAttribute("PropType", "int");
                transfers.AppendChild(sourceData);
                var sourceDataText = SCIFile.CreateTextNode(optionValue.ToString(CultureInfo.InvariantCulture));
                sourceData.AppendChild(sourceDataText);

                // The mesh coordinate and topology settings, for both source and target, follow
                // the same -1 rule against the resolved transfer level. Each one becomes an
                // int-typed child of Transfers.
                optionValue = (int)debugControls.SourceMeshCoordinates;
                if (optionValue == -1)
                    optionValue = debugOptionValues;

                var sourceMeshCoordinates = SCIFile.CreateElement(string.Empty, "SourceMeshCoords", string.Empty);
                sourceMeshCoordinates.SetAttribute("PropType", "int");
                transfers.AppendChild(sourceMeshCoordinates);
                var sourceMeshCoordinatesText = SCIFile.CreateTextNode(optionValue.ToString(CultureInfo.InvariantCulture));
                sourceMeshCoordinates.AppendChild(sourceMeshCoordinatesText);

                optionValue = (int)debugControls.SourceMeshTopology;
                if (optionValue == -1)
                    optionValue = debugOptionValues;

                var sourceMeshTopology = SCIFile.CreateElement(string.Empty, "SourceMeshTopol", string.Empty);
                sourceMeshTopology.SetAttribute("PropType", "int");
                transfers.AppendChild(sourceMeshTopology);
                var sourceMeshTopologyText = SCIFile.CreateTextNode(optionValue.ToString(CultureInfo.InvariantCulture));
                sourceMeshTopology.AppendChild(sourceMeshTopologyText);

                optionValue = (int)debugControls.TargetData;
                if (optionValue == -1)
                    optionValue = debugOptionValues;

                var targetData = SCIFile.CreateElement(string.Empty, "TargetData", string.Empty);
                targetData.SetAttribute("PropType", "int");
                transfers.AppendChild(targetData);
                var targetDataText = SCIFile.CreateTextNode(optionValue.ToString(CultureInfo.InvariantCulture));
                targetData.AppendChild(targetDataText);

                optionValue = (int)debugControls.TargetMeshCoordinates;
                if (optionValue == -1)
                    optionValue = debugOptionValues;

                var targetMeshCoordinates = SCIFile.CreateElement(string.Empty, "TargetMeshCoords", string.Empty);
                targetMeshCoordinates.SetAttribute("PropType", "int");
                transfers.AppendChild(targetMeshCoordinates);
                var targetMeshCoordinatesText = SCIFile.CreateTextNode(optionValue.ToString(CultureInfo.InvariantCulture));
                targetMeshCoordinates.AppendChild(targetMeshCoordinatesText);

                optionValue = (int)debugControls.TargetMeshTopology;
                if (optionValue == -1)
                    optionValue = debugOptionValues;

                var targetMeshTopology = SCIFile.CreateElement(string.Empty, "TargetMeshTopol", string.Empty);
                targetMeshTopology.SetAttribute("PropType", "int");
                transfers.AppendChild(targetMeshTopology);
                var targetMeshTopologyText = SCIFile.CreateTextNode(optionValue.ToString(CultureInfo.InvariantCulture));
                targetMeshTopology.AppendChild(targetMeshTopologyText);

                // A second element named Default is written directly under DebugOutput, as a
                // sibling of Transfers. It always takes the unchanged global level.
                optionValue = global;

                var analysisDefault = SCIFile.CreateElement(string.Empty, "Default", string.Empty);
                analysisDefault.SetAttribute("PropType", "int");
                debugOutput.AppendChild(analysisDefault);
                var analysisDefaultText = SCIFile.CreateTextNode(optionValue.ToString(CultureInfo.InvariantCulture));
                analysisDefault.AppendChild(analysisDefaultText);

                // The analysis-wide categories from here on inherit from the global level, not
                // from the data-transfer level, when they are -1.
                optionValue = (int)debugControls.AnalysisInitialization;
                if (optionValue == -1)
                    optionValue = global;

                var analysisInitialization = SCIFile.CreateElement(string.Empty, "AnalysisInitialization", string.Empty);
                analysisInitialization.SetAttribute("PropType", "int");
                debugOutput.AppendChild(analysisInitialization);
                var analysisInitializationText = SCIFile.CreateTextNode(optionValue.ToString(CultureInfo.InvariantCulture));
                analysisInitialization.AppendChild(analysisInitializationText);

                optionValue = (int)debugControls.ConvergenceChecks;
                if (optionValue == -1)
                    optionValue = global;

                var convergenceChecks = SCIFile.CreateElement(string.Empty, "ConvergenceChecks", string.Empty);
                convergenceChecks.SetAttribute("PropType", "int");
                debugOutput.AppendChild(convergenceChecks);
                var convergenceChecksText = SCIFile.CreateTextNode(optionValue.ToString(CultureInfo.InvariantCulture));
                convergenceChecks.AppendChild(convergenceChecksText);

                optionValue = (int)debugControls.ParticipantConnection;
                if (optionValue == -1)
                    optionValue = global;

                var participantConnection = SCIFile.CreateElement(string.Empty, "ParticipantConnection", string.Empty);
                participantConnection.SetAttribute("PropType", "int");
                debugOutput.AppendChild(participantConnection);
                var participantConnectionText = SCIFile.CreateTextNode(optionValue.ToString(CultureInfo.InvariantCulture));
                participantConnection.AppendChild(participantConnectionText);

                optionValue = (int)debugControls.Shutdown;
                if (optionValue == -1)
                    optionValue = global;

                var shutdown = SCIFile.CreateElement(string.Empty, "Shutdown", string.Empty);
                shutdown.SetAttribute("PropType", "int");
                debugOutput.AppendChild(shutdown);
                var shutdownText = SCIFile.CreateTextNode(optionValue.ToString(CultureInfo.InvariantCulture));
                shutdown.AppendChild(shutdownText);

                optionValue = (int)debugControls.SolutionInitialization;
                if (optionValue == -1)
                    optionValue = global;

                var solutionInitialization = SCIFile.CreateElement(string.Empty, "SolutionInitialization", string.Empty);
                solutionInitialization.SetAttribute("PropType", "int");
                debugOutput.AppendChild(solutionInitialization);
                var solutionInitializationText = SCIFile.CreateTextNode(optionValue.ToString(CultureInfo.InvariantCulture));
                solutionInitialization.AppendChild(solutionInitializationText);

                optionValue = (int)debugControls.Startup;
                if (optionValue == -1)
                    optionValue = global;

                var startup = SCIFile.CreateElement(string.Empty, "Startup", string.Empty);
                startup.SetAttribute("PropType", "int");
                debugOutput.AppendChild(startup);
                var startupText = SCIFile.CreateTextNode(optionValue.ToString(CultureInfo.InvariantCulture));
                startup.AppendChild(startupText);


                // The ExpertSettings element is written only when the optional object exists and
                // has at least one entry. Each key/value pair becomes an attribute on an otherwise
                // empty element, so the keys must be valid XML attribute names, or SetAttribute
                // throws an XmlException.
                if (expertSettings != null && expertSettings.Settings.Count > 0)
                {
                    var expertSetting = SCIFile.CreateElement(string.Empty, "ExpertSettings", string.Empty);
                    executionControl.AppendChild(expertSetting);

                    foreach (var setting in expertSettings.Settings)
                    {
                        expertSetting.SetAttribute(setting.Key, setting.Value);
                    }
                }

                // Intermediate result output is written only when such a controls object exists in
                // the setup; without one, the section is omitted entirely.
                if (outputControls != null)
                {
                    var intermediateOutputControl = SCIFile.CreateElement(string.Empty, "IntermediateResultFileOutput", string.Empty);
                    executionControl.AppendChild(intermediateOutputControl);
                    intermediateOutputControl.SetAttribute("Ver", 1.ToString(CultureInfo.InvariantCulture));

                    AddElementAndTextNode(intermediateOutputControl, "FrequencyOption", ((int)outputControls.OutputFrequency).ToString(CultureInfo.InvariantCulture),
                                          "PropType", "int", "0=None, 1=Every Step, 2=Step Interval");

                    // The interval value is written only when the frequency option is
                    // StepInterval. For None or Every Step, only FrequencyOption is written.
                    if (outputControls.OutputFrequency == OutputFrequencyType.StepInterval)
                    {
                        AddElementAndTextNode(intermediateOutputControl, "StepInterval", outputControls.StepInterval.ToString(CultureInfo.InvariantCulture),
                            "PropType", "int", string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the input for each transfer interface
        /// </summary>
        /// <param name="transfersElement"></param>
        /// <param name="dataTransfer"></param>
        private void WriteInputsForEachTransfer(XmlElement transfersElement, DataTransferEntity dataTransfer)
        {
            // Writes one Transfer element with its name, its transfer settings, and then a Source
            // block and a Target block, each holding a participant, region and variable. It ends
            // with an empty MappingSettings element.
            XmlElement transfer = SCIFile.CreateElement(string.Empty, "Transfer", string.Empty);
            transfer.SetAttribute("Ver", "1");
            transfersElement.AppendChild(transfer);

            AddElementAndTextNode(transfer, "Name", dataTransfer.Name, "PropType", "string", string.Empty);
            AddElementAndTextNode(transfer, "DisplayName", dataTransfer.DisplayText, "PropType", "string", string.Empty);

            // The transfer stores only a reference to its settings object, which is resolved here
            // before its values are read.
            DataTransferSettingsEntity dataTransferSettings = CurrentContext.AsQueryContext.Project.Bind<DataTransferSettingsEntity>(dataTransfer.TransferSettings);
            AddElementAndTextNode(transfer, "ExecuteCouplingAt", ((int)dataTransferSettings.TransferAt).ToString(CultureInfo.InvariantCulture), "PropType", "int", string.Empty);
            // ConvergenceOption is always the literal 0 and is not read from the settings, while
            // ConvergenceTarget and UnderRelaxationFactor are written with invariant-culture
            // formatting.
            AddElementAndTextNode(transfer, "ConvergenceOption", "0", "PropType", "int", string.Empty);
            AddElementAndTextNode(transfer, "ConvergenceTarget", dataTransferSettings.ConvergenceTarget.ToString(CultureInfo.InvariantCulture), "PropType", "double", string.Empty);
            AddElementAndTextNode(transfer, "UnderRelaxationFactor", dataTransferSettings.UnderRelaxationFactor.ToString(CultureInfo.InvariantCulture), "PropType", "double", string.Empty);
            // Ramping is written as its enum integer; the embedded comment in the file reads
            // None=0; Linear=1.
            AddElementAndTextNode(transfer, "Ramping", ((int)dataTransferSettings.Ramping).ToString(CultureInfo.InvariantCulture), "PropType", "int", "None=0; Linear=1");

            XmlElement source = SCIFile.CreateElement(string.Empty, "Source", string.Empty);
            source.SetAttribute("Ver", "1");
            transfer.AppendChild(source);

            // The source participant, region and variable are each resolved from their references
            // on the transfer and written by InternalName, not by display text.
            SystemCouplingParticipant participant = CurrentContext.AsQueryContext.Project.Bind<SystemCouplingParticipant>(dataTransfer.SourceParticipant);
            AddElementAndTextNode(source, "Participant", participant.InternalName, "PropType", "string", string.Empty);

            SystemCouplingRegion region = CurrentContext.AsQueryContext.Project.Bind<SystemCouplingRegion>(dataTransfer.SourceRegion);
            AddElementAndTextNode(source, "Region", region.InternalName, "PropType", "string", string.Empty);

            SystemCouplingVariable variable = CurrentContext.AsQueryContext.Project.Bind<SystemCouplingVariable>(dataTransfer.SourceVariable);
            AddElementAndTextNode(source, "Variable", variable.InternalName, "PropType", "string", string.Empty);

            XmlElement target = SCIFile.CreateElement(string.Empty, "Target", string.Empty);
            target.SetAttribute("Ver", "1");
            transfer.AppendChild(target);

            // The same locals are reused for the target side; the source values have already been
            // written, so overwriting them is harmless.
            participant = CurrentContext.AsQueryContext.Project.Bind<SystemCouplingParticipant>(dataTransfer.TargetParticipant);
            AddElementAndTextNode(target, "Participant", participant.InternalName, "PropType", "string", string.Empty);

            region = CurrentContext.AsQueryContext.Project.Bind<SystemCouplingRegion>(dataTransfer.TargetRegion);
            AddElementAndTextNode(target, "Region", region.InternalName, "PropType", "string", string.Empty);

            variable = CurrentContext.AsQueryContext.Project.Bind<SystemCouplingVariable>(dataTransfer.TargetVariable);
            AddElementAndTextNode(target, "Variable", variable.InternalName, "PropType", "string", string.Empty);

            // MappingSettings is appended with only its Ver attribute and no child elements.
            XmlElement mappingSettingsElement = SCIFile.CreateElement(string.Empty, "MappingSettings", string.Empty);
            mappingSettingsElement.SetAttribute("Ver", "1");
            transfer.AppendChild(mappingSettingsElement);
        }
        /// <summary>
        /// Gets the input for each participant
        /// </summary>
        /// <param name="participantsElement"></param>
        /// <param name="participant"></param>
        private void WriteInputsForEachParticipant(XmlElement participantsElement, SystemCouplingParticipant participant)
        {
            // The Type attribute is 1 for static data participants and 0 for co-simulation
            // participants. A participant of any other subtype keeps the initial 0.
            int type = 0;
            if (participant is SystemCouplingCoSimulationParticipant)
                type = 0;
            else if (participant is SystemCouplingStaticDataParticipant)
                type = 1;

            XmlElement participantElement = SCIFile.CreateElement(string.Empty, "Participant", string.Empty);
            participantElement.SetAttribute("Ver", "1");
            participantElement.SetAttribute("Type", type.ToString(CultureInfo.InvariantCulture));
            participantsElement.AppendChild(participantElement);

            AddElementAndTextNode(participantElement, "Name", participant.InternalName, "PropType", "string", string.Empty);
            AddElementAndTextNode(participantElement, "DisplayName", participant.DisplayText, "PropType", "string", string.Empty);

            // Only static data participants get a FilePath, which is read from the Location
            // property of their ResultsFile object through DataModelHelper.
            SystemCouplingStaticDataParticipant staticDataParticipant = participant as SystemCouplingStaticDataParticipant;
            if (staticDataParticipant != null)
            {
                var resultFilePath = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, staticDataParticipant.ResultsFile, "Location");
                AddElementAndTextNode(participantElement, "FilePath", resultFilePath, "PropType", "string", string.Empty);
            }

            SystemCouplingCoSimulationParticipant coSimulationParticipant = participant as SystemCouplingCoSimulationParticipant;
            // Participants that are not co-simulation participants always report false. bool
            // formatting writes "True" or "False", capitalised.
            bool CouplingIterationsSupported = false;
            if (coSimulationParticipant != null)
                CouplingIterationsSupported = coSimulationParticipant.CouplingIterationsSupported;

            AddElementAndTextNode(participantElement, "SupportsCouplingIterations", CouplingIterationsSupported.ToString(CultureInfo.InvariantCulture), "PropType", "bool", string.Empty);
            AddElementAndTextNode(participantElement, "UnitSystem", participant.UnitSystem.ToString(), "PropType", "string", string.Empty);

            //Region
            IList<SystemCouplingRegion> regionsSupported = SupportedRegions(participant.Regions);
            // Count is taken from the filtered region list, so regions rejected by IsValidTopology
            // are neither counted nor written.
            XmlElement regionsElement = SCIFile.CreateElement(string.Empty, "Regions", string.Empty);
            regionsElement.SetAttribute("Count", regionsSupported.Count.ToString(CultureInfo.InvariantCulture));
            participantElement.AppendChild(regionsElement);

            foreach (SystemCouplingRegion region in regionsSupported)
            {
                XmlElement regionElement = SCIFile.CreateElement(string.Empty, "Region", string.Empty);
                regionElement.SetAttribute("Ver", "1");
                regionsElement.AppendChild(regionElement);

                AddElementAndTextNode(regionElement, "Name", region.InternalName, "PropType", "string", string.Empty);
                AddElementAndTextNode(regionElement, "DisplayName", region.DisplayText, "PropType", "string", string.Empty);
                // The written dimensionality is one more than the enum's integer value; for
                // example, a Topology whose integer is 1 is written as "2".
                AddElementAndTextNode(regionElement, "TopologicalDimensionality", ((int)region.Topology + 1).ToString(CultureInfo.InvariantCulture), "PropType", "int", string.Empty);
            }
            //Variable
            IList<SystemCouplingVariable> variablesSupported = SupportedVariables(participant.Variables);
            // As with regions, Count reflects only the variables that passed SupportedVariables.
            XmlElement variablesElement = SCIFile.CreateElement(string.Empty, "Variables", string.Empty);
            variablesElement.SetAttribute("Count", variablesSupported.Count.ToString(CultureInfo.InvariantCulture));
            participantElement.AppendChild(variablesElement);
            // The handler instance is fetched once, before the loop, and then used to turn each
            // variable's PhysicalType into the string written to the file.
            XmlValidationHandler validationHandler = XmlValidationHandler.GetInstance();
            foreach (SystemCouplingVariable variable in variablesSupported)
            {
                XmlElement variableElement = SCIFile.CreateElement(string.Empty, "Variable", string.Empty);
                variableElement.SetAttribute("Ver", "1");
                variablesElement.AppendChild(variableElement);

                AddElementAndTextNode(variableElement, "Name", variable.InternalName, "PropType", "string", string.Empty);
                AddElementAndTextNode(variableElement, "DisplayName", variable.DisplayText, "PropType", "string", string.Empty);

                string valuePhysicalType = validationHandler.GetValidPhysicalTypeString(variable.PhysicalType);
                AddElementAndTextNode(variableElement, "PhysicalType", valuePhysicalType, "PropType", "string", string.Empty);
            }
            // BaseUnits is written only when all nine base units are non-empty. If any single one
            // is null or empty, the whole element is left out rather than written partially.
            if (!string.IsNullOrEmpty(participant.BaseUnits.Length)
                && !string.IsNullOrEmpty(participant.BaseUnits.Time)
                && !string.IsNullOrEmpty(participant.BaseUnits.Mass)
                && !string.IsNullOrEmpty(participant.BaseUnits.Luminance)
                && !string.IsNullOrEmpty(participant.BaseUnits.Angle)
                && !string.IsNullOrEmpty(participant.BaseUnits.SolidAngle)
                && !string.IsNullOrEmpty(participant.BaseUnits.Temperature)
                && !string.IsNullOrEmpty(participant.BaseUnits.ChemicalAmount)
                && !string.IsNullOrEmpty(participant.BaseUnits.Current))
            {
                XmlElement baseUnitElement = SCIFile.CreateElement(string.Empty, "BaseUnits", string.Empty);
                baseUnitElement.SetAttribute("Length", participant.BaseUnits.Length);
                baseUnitElement.SetAttribute("Time", participant.BaseUnits.Time);
                baseUnitElement.SetAttribute("Mass", participant.BaseUnits.Mass);
                baseUnitElement.SetAttribute("Luminance", participant.BaseUnits.Luminance);
                baseUnitElement.SetAttribute("Angle", participant.BaseUnits.Angle);
                baseUnitElement.SetAttribute("SolidAngle", participant.BaseUnits.SolidAngle);
                baseUnitElement.SetAttribute("Temperature", participant.BaseUnits.Temperature);
                baseUnitElement.SetAttribute("ChemicalAmount", participant.BaseUnits.ChemicalAmount);
                baseUnitElement.SetAttribute("Current", participant.BaseUnits.Current);
                participantElement.AppendChild(baseUnitElement);
            }
        }
    }
}
