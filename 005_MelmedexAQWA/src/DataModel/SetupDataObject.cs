/*
 * Holds the persisted state of the setup cell, including the user-visible "Default Solve
 * Hydrostatics only" switch and several hashes. Saving adds OldStableHash, the cell state as an
 * int under "CellState" and the ParameterValueModified flag, then calls the base. Resuming reads
 * the same three keys back, aligns SavedState with State and then calls the base. A key renamed in
 * one method must be renamed in the other.
 */
using System;
using System.Runtime.Remoting.Lifetime;
using Melmedex.AQWA.Commands.HelperClasses;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities.Collections;
using Melmedex.Core.FileManagement.Queries;


namespace Melmedex.AQWA.DataModel
{
    [DataEntityAttribute("AqwaSetup",
        Exposure=ExposureLevel.Transparent,
        Usage=SpecUsage.Input,
        JournalVariableName="Setup")]
    public class SetupDataObject : DataObject
    {
        [SpecAttribute(
            Exposure=ExposureLevel.Hidden,
            Label="AQWA Setup",
            Usage=SpecUsage.Input)]
        public string Caption;

        [SpecAttribute(
            Exposure=ExposureLevel.Hidden,
            Usage=SpecUsage.Input)]
        public string coordinate;

        /// <summary>
        /// The attribute supplies the default, and the constructor does not assign this field.
        /// </summary>
        [SpecAttribute(
            Exposure=ExposureLevel.Hidden,
            Default="Hydrodynamic Diffraction",
            Usage=SpecUsage.Input)]
        public string ResultType;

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

        /// <summary>
        /// Shown with basic access in group "AQWAWB". It starts false, both from its attribute
        /// default and in the constructor.
        /// </summary>
        [SpecAttribute(
            Access=SpecAccess.Basic,
            Default=false,
            Group="AQWAWB",
            Label="Default Solve Hydrostatics only",
            Usage=SpecUsage.Input)]
        public bool StaticOnly;

        /// <summary>
        /// Not spec-attributed, so it reaches saved data only through the explicit "OldStableHash"
        /// key. ModelHash below is not written by this class.
        /// </summary>
        public string OldStableHash;

        public string ModelHash;
        
        /// <summary>
        /// Starts as "??", both from its attribute and from the constructor.
        /// </summary>
        [SpecAttribute(
            Exposure=ExposureLevel.Hidden,
            Default="??",
            Usage=SpecUsage.Input)]
        public string CopiedFromHash;

        [SpecAttribute(
            Exposure=ExposureLevel.Hidden,
            Default="",
            Usage=SpecUsage.Input)]
        public string SourceHash;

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

        public bool ParameterValueModified;

        public SetupDataObject(String name, DataObjectContainer container)
            : base(name, container)
        {
            Caption = "Setup";
            coordinate = "??";
            CopiedFromHash = "??";
            FileReference = null;
            StaticOnly = false;
            // Uses the same scheme as the other cells: the first 8 hex digits of a fresh Guid plus
            // "Setup", for example "3f2a9c1eSetup".
            StableHash = Guid.NewGuid().ToString().Substring(0, 8) + "Setup";
            OldStableHash = "";
            SourceHash = "";
            State = State.UpToDate;
            SavedState = State;
        }

        public override void AugmentPersistedData(System.Collections.Generic.IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            dataPairs.Add("OldStableHash", OldStableHash);
            SavedState = State;
            dataPairs.Add("CellState", (int)State);

            dataPairs.Add("ParameterValueModified", ParameterValueModified);
            base.AugmentPersistedData(dataPairs, context);
        }

        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // The cast accepts a stored null and fails only for a non-string value. Both this key
            // and CellState are indexed directly, so they must be present.
            OldStableHash = (string)dataPairs["OldStableHash"];
            State = (State)dataPairs["CellState"];

            SavedState = State;

            // Read through DataModelHelper.ResumeProperty with false passed as the default, unlike
            // the two keys above.
            ParameterValueModified = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.ResumeProperty<bool>(dataPairs, "ParameterValueModified", false);
            base.ProcessAugmentedPersistedData(dataPairs, context);
        }
    }
}
