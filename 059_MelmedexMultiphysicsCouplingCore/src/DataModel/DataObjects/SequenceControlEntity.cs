/*
 * Keeps a mapping from co-simulation participant references to 1-based run positions as an exposed
 * data entity. Whenever its properties change, Validate drops references that are no longer alive
 * and appends participants that are in the container but missing from the map. When positions then
 * have holes, Validate also closes them so positions run from 1. Newly found structural
 * participants go ahead of existing entries, which shift down, and other newcomers go after
 * everything. After validation, the first analysis settings entity is passed to the rules manager
 * before the base change handling runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects
{
    [DataEntity("SequenceControl", Exposure = ExposureLevel.Active)]
    public class SequenceControlEntity : DataObject
    {
        public SequenceControlEntity(String name, DataObjectContainer container)
            : base(name, container)
        {
            
        }

        [Spec(Exposure = ExposureLevel.Active)]
        public Dictionary<DataReference, Int32> Sequence
        {
            get { return sequence; }
            set { sequence = value; }
        }

        /// <summary>
        /// Keys are participant references and values are their positions. Every method here reads
        /// it, so it must be non-null before any of them runs.
        /// </summary>
        private Dictionary<DataReference, Int32> sequence;
        #region Methods

        /// <summary>
        /// Returns the sequence entry based on the index location.
        /// </summary>
        /// <param name="index"></param>
        /// <returns>The participant reference and its position, or (null, -1) if not found.</returns>
        public KeyValuePair<DataReference, Int32> GetSequenceEntry(Int32 index)
        {
            // An index equal to Count, or a negative one, passes this check but matches nothing in
            // the loop, so it falls through to (null, -1).
            if (sequence.Count >= index)
            {
                int counter = 0;
                // The position counted here follows the dictionary's enumeration order, not the
                // stored sequence value.
                foreach (KeyValuePair<DataReference, Int32> entry in sequence)
                {
                    if (counter == index)
                    {
                        return entry;

                    }
                    counter++;
                }
            }
            return new KeyValuePair<DataReference,int>(null, -1);
        }

        /// <summary>
        /// Offers positions 1 through Count, so three entries give {1, 2, 3} and an empty map gives
        /// an empty array.
        /// </summary>
        public Int32[] GetValidSequenceOptions()
        {
            Int32[] sequenceOptions = new Int32[sequence.Count];
            for (int i = 0; i < sequenceOptions.Length; i++)
            {
                sequenceOptions[i] = i + 1;
            }
            return sequenceOptions;
        }

        /// <summary>
        /// This method is called to ensure that each item within Sequence is unique.
        /// </summary>
        public void Validate()
        {
            Int32 numberOfStructuralParticipants = 0;
            // The keys are copied so entries can be removed while iterating, and the loop also
            // records the highest position among live entries.
            List<DataReference> sortedParticipantList = new List<DataReference>(Sequence.Keys);
            foreach (DataReference dr in sortedParticipantList)
            {
                if (!dr.IsAlive)
                {
                    Sequence.Remove(dr);
                }
                else if (numberOfStructuralParticipants < Sequence[dr])
                {
                    numberOfStructuralParticipants = Sequence[dr];
                }
            }
            var vcSet = new Melmedex.Utilities.Collections.Set<DataReference>();
            foreach (var vc in Container.GetDataObjectsByType<Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses.SystemCouplingCoSimulationParticipant>())
            {
                vcSet.Add(vc.GetDataReference());
            }
            Int32 index = 0;
            // Participants present in the container but not yet in the map.
            var missingVCSet = vcSet.Difference(new Melmedex.Utilities.Collections.Set<DataReference>(Sequence.Keys));
            Dictionary<DataReference, Int32> sequenceToAdd = new Dictionary<DataReference, Int32>();
            foreach (DataReference dr in missingVCSet)
            {
                //Determine if participant is structural or not to avoid relying on naming convention
                string physicsType = string.Empty;
                // The physics type comes from the upstream container's system properties. A
                // missing container or property leaves it empty, so the participant is treated as
                // non-structural.
                var containerRef = Utilities.GetUpstreamContainerFromParticipant(dr);
                if (containerRef != null)
                {
                    var properties = Melmedex.ProjectSchematic.Queries.GetSystemPropertiesForContainerQuery.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsQueryContext, containerRef, null);
                    if (properties != null && properties.ContainsKey("PhysicsType") &&
                        properties["PhysicsType"].Count > 0)
                    {
                        physicsType = properties["PhysicsType"][0];
                    }
                }

                // New structural participants get 1, 2 and so on in discovery order. Others are
                // marked -1 and numbered later.
                if (physicsType == "Structural")
                {
                    sequenceToAdd.Add(dr, ++index);
                }
                else
                {
                    sequenceToAdd.Add(dr, -1);
                }
            }
            sortedParticipantList = new List<DataReference>(Sequence.Keys);
            foreach (DataReference dr in sortedParticipantList)
            {
                // Existing entries move down by the number of new structural ones, so with two new
                // structural participants an existing 1 becomes 3.
                Sequence[dr] += index;
            }
            // index now equals the old highest position plus the new structural count, so
            // non-structural newcomers are numbered after every existing entry.
            index += numberOfStructuralParticipants;
            //Since the CFD participant should not have an ordering by default, add this last.
            foreach (KeyValuePair<DataReference, Int32> kV in sequenceToAdd)
            {
                if (kV.Value != -1)
                {
                    Sequence.Add(kV.Key, kV.Value);
                }
                else
                {
                    Sequence.Add(kV.Key, ++index);
                }
            }
            // Now holds the highest position assigned.
            numberOfStructuralParticipants = index;

            // Fewer entries than the highest position means holes left by removed references.
            // Trace with values {1, 4, 5}: the sorted list with 0 is [0, 1, 4, 5] and deltaHole is
            // 5 - 3 = 2. The gap between 1 and 4 shifts 4 and 5 to 2 and 3, setting
            // minimalOrdering[3] = 2 and [4] = 3. deltaHole then becomes 1 - 1 = 0, and the loop
            // stops.
            if (Sequence.Values.Count < numberOfStructuralParticipants)
            {
                // The added 0 lets a gap below the lowest position be found.
                List<Int32> distinctValues = new List<Int32>(Sequence.Values) { 0 };
                distinctValues.Sort();
                Int32[] minimalOrdering = new Int32[numberOfStructuralParticipants];
                Int32 deltaHole = numberOfStructuralParticipants - Sequence.Values.Count;
                Int32 upN = distinctValues.Count - 1;
                for (int n = upN; n > 0; n--)
                {
                    Int32 difference = distinctValues[n] - distinctValues[n - 1];
                    if (difference > 1)
                    {
                        for (int j = n; j <= upN; j++)
                        {
                            // The array index is evaluated with the old value before the right
                            // side runs, so minimalOrdering maps old position minus one to the new
                            // position.
                            minimalOrdering[distinctValues[j] - 1] = distinctValues[j] = distinctValues[j] - deltaHole;
                        }
                        upN = n - 1;
                        // The holes still left below equal the value at upN minus upN. Under 1
                        // means nothing lower needs moving.
                        deltaHole = distinctValues[upN] - upN;
                        if (deltaHole < 1)
                        {
                            break;
                        }
                    }
                }
                sortedParticipantList = new List<DataReference>(Sequence.Keys);
                foreach (DataReference dr in sortedParticipantList)
                {
                    Int32 prevValue = minimalOrdering[Sequence[dr] - 1];
                    // Zero means the position was not moved, so 1 stays 1 while 4 becomes 2 and 5
                    // becomes 3.
                    if (prevValue > 0)
                    {
                        Sequence[dr] = prevValue;
                    };
                }
            }
        }

        #endregion

        protected override void HandlePropertyChanges(Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> propertyChanges)
        {
            // Runs first so the rules check sees the pruned, completed and compacted sequence.
            Validate();
            // Takes the first AnalysisSettingsEntity in the container, whose reference is what the
            // rules manager validates.
            var analysisSettings = Melmedex.Utilities.ListOperations.First(Container.GetDataObjectsByType<AnalysisSettingsEntity>());
            Melmedex.MultiphysicsCoupling.Core.Rules.SCRulesManager.GetInstance().Validate(analysisSettings.GetDataReference());
            base.HandlePropertyChanges(propertyChanges);
        }
    }
}
