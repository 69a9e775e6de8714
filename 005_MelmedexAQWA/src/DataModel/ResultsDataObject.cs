/*
 * Holds the persisted state of the results cell: a spec-attributed caption, file reference, stable
 * hash and system information strings, plus a cell state kept by hand. Saving writes the state as
 * an int under "CellState" and the ParameterValueModified flag, then calls the base. Resuming
 * reads both back, sets SavedState equal to State and then calls the base.
 */
using System;
using System.Runtime.Remoting.Lifetime;
using Melmedex.AQWA.Commands.HelperClasses;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities.Collections;
using Melmedex.Core.FileManagement.Queries;

namespace Melmedex.AQWA.DataModel
{
    [DataEntityAttribute("AqwaResults",
        Exposure = ExposureLevel.Transparent,
        Usage = SpecUsage.Input,
        JournalVariableName = "Results")]
    public class ResultsDataObject : DataObject
    {
        [SpecAttribute(
            Exposure=ExposureLevel.Hidden,
            Label="AQWA Results",
            Usage=SpecUsage.Input)]
        public string Caption;

        public State State;

        public State SavedState;

        [SpecAttribute(
            Exposure=ExposureLevel.Hidden,
            Default=null,
            Usage=SpecUsage.Input)]
        public DataReference FileReference;

        [SpecAttribute(
            Exposure=ExposureLevel.Hidden,
            Default="",
            Usage=SpecUsage.Input)]
        public string StableHash;

        [SpecAttribute(
            Default=null,
            Access=SpecAccess.Read,
            Label="Physics",
            Group="System Information",
            Usage=SpecUsage.Input)]
        public string PhysicsType;

        [SpecAttribute(
            Default=null,
            Access=SpecAccess.Read,
            Label="Analysis",
            Group="System Information",
            Usage=SpecUsage.Input)]
        public string AnalysisType;

        [SpecAttribute(
            Default=null,
            Access=SpecAccess.Read,
            Label="Solver",
            Group="System Information",
            Usage=SpecUsage.Input)]
        public string SolverType;

        /// <summary>
        /// OldStableHash and ModelHash are not among the keys this class writes on save.
        /// </summary>
        public string OldStableHash;

        public string ModelHash;

        public bool ParameterValueModified;

        public ResultsDataObject(String name, DataObjectContainer container)
            : base(name, container)
        {
            Caption = "Results";
            FileReference = null;
            // The first eight hex digits of a fresh Guid plus "Results", for example
            // "3f2a9c1eResults". The model, setup and solution cells use the same scheme with
            // their own suffix.
            StableHash = Guid.NewGuid().ToString().Substring(0, 8) + "Results";
            OldStableHash = "";
            State = State.UpToDate;
            SavedState = State;
        }

        public override void AugmentPersistedData(System.Collections.Generic.IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // SavedState is aligned with State before the state is written, so after a save both
            // hold the saved value.
            SavedState = State;
            dataPairs.Add("CellState", (int)State);

            dataPairs.Add("ParameterValueModified", ParameterValueModified);
            base.AugmentPersistedData(dataPairs, context);
        }

        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            State = (State)dataPairs["CellState"];

            SavedState = State;

            // Read through DataModelHelper.ResumeProperty with false passed as the default, while
            // CellState above is indexed directly.
            ParameterValueModified = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.ResumeProperty<bool>(dataPairs, "ParameterValueModified", false);
            base.ProcessAugmentedPersistedData(dataPairs, context);
        }
    }
}
