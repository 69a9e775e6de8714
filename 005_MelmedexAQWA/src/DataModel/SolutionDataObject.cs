/*
 * Holds the persisted state of the solution cell, which is captioned "Analysis". Saving writes
 * OldStableHash and the cell state as an int under "CellState", then calls the base. Resuming
 * reads those two keys, sets SavedState equal to State and calls the base. Unlike the setup and
 * results cells, it persists no ParameterValueModified flag.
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
    [DataEntityAttribute("AqwaSolution",
        Exposure=ExposureLevel.Transparent,
        Usage=SpecUsage.Input,
        JournalVariableName="Solution")]
    public class SolutionDataObject : DataObject
    {
        [SpecAttribute(
            Exposure=ExposureLevel.Hidden,
            Usage=SpecUsage.Input)]
        public string Caption;

        [SpecAttribute(
            Exposure=ExposureLevel.Hidden,
            Usage=SpecUsage.Input)]
        public string coordinate;

        [SpecAttribute(
            Exposure=ExposureLevel.Hidden,
            Default=null,
            Usage=SpecUsage.Input)]
        public DataReference FileReference;

        public State State;

        public State SavedState;

        [SpecAttribute(
            Exposure=ExposureLevel.Hidden,
            Default="",
            Usage=SpecUsage.Input)]
        public string StableHash;

        /// <summary>
        /// Kept through the explicit "OldStableHash" key and starts as "" in the constructor.
        /// ModelHash below is not written by this class.
        /// </summary>
        public string OldStableHash;

        public string ModelHash;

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

        public SolutionDataObject(String name, DataObjectContainer container)
            : base(name, container)
        {
            Caption = "Analysis";
            coordinate = "??";
            // The first 8 hex digits of a fresh Guid plus "Solution", for example
            // "3f2a9c1eSolution".
            StableHash = Guid.NewGuid().ToString().Substring(0, 8) + "Solution";
            OldStableHash = "";
            FileReference = null;
            State = State.UpToDate;
            SavedState = State;
        }

        public override void AugmentPersistedData(System.Collections.Generic.IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            dataPairs.Add("OldStableHash", OldStableHash);
            // SavedState is aligned before writing, so after a save it matches the value stored
            // under "CellState".
            SavedState = State;
            dataPairs.Add("CellState", (int)State);
            
            base.AugmentPersistedData(dataPairs, context);
        }

        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            OldStableHash =(string)dataPairs["OldStableHash"];
            // The saved int is cast back to State. Both keys are indexed directly, so they must be
            // present in the resumed data.
            State = (State)dataPairs["CellState"];
            
            SavedState = State;
            
            base.ProcessAugmentedPersistedData(dataPairs, context);
        }
    }
}
