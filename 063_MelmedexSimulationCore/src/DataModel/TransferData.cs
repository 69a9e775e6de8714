/*
 * Persisted record of one transfer: a name, a list of Guids, an optional data reference, extra
 * prerequisite strings and an up-to-date flag. ConvertToDictionaryOfPrimitives flattens the record
 * into string keys, storing the data reference as its persistent id from the project.
 * ConvertFromDictionaryOfPrimitives reads those keys back and resolves the id through the same
 * project. Copy gives an independent record that still points at the same data reference.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Simulation.Core.DataModel
{
    /// <summary>
    /// The persisted data model of the object.
    /// </summary>
    public class TransferData
    {
        /// <summary>
        /// List of Guids.
        /// </summary>
        public List<Guid> Guids;

        /// <summary>
        /// Reference to the underlying data
        /// </summary>
        public DataReference Data;

        //Save the name
        public string Name;

        //Save the 'UpToDate' information
        public bool UpToDate;

        public List<String> AdditionalPrerequisites;

        //Save the name in the cTor
        public TransferData(String dataType)
        {
            this.Name = dataType;
            this.Guids = new List<Guid>();
            this.UpToDate = false;
            this.AdditionalPrerequisites = new List<String>();

        }

        /// <summary>
        /// The given list is kept rather than copied, so later AddAdditionalPreqrequisite calls
        /// also change the caller's list.
        /// </summary>
        public TransferData(String dataType, List<string> additionalPrerequisites)
        {
            this.Name = dataType;
            this.Guids = new List<Guid>();
            this.UpToDate = false;
            this.AdditionalPrerequisites = additionalPrerequisites;

        }

        /// <summary>
        /// The copy gets new Guid and prerequisite lists, so editing it leaves this record
        /// unchanged, but Data is the same reference.
        /// </summary>
        public TransferData Copy()
        {
            TransferData retData = new TransferData(this.Name);
            retData.Data = this.Data;
            retData.UpToDate = this.UpToDate;
            retData.Guids = new List<Guid>(this.Guids);
            retData.AdditionalPrerequisites = new List<String>(this.AdditionalPrerequisites);

            return retData;
        }

        public Dictionary<string, object> ConvertToDictionaryOfPrimitives(IProtectedContext context)
        {
            Dictionary<string, object> serialized = new Dictionary<string, object>();
            serialized.Add("Name", this.Name);
            // Keys are numbered per list: two Guids become Guid0 and Guid1, and prerequisites
            // restart at AdditionalPrerequisites0, so no keys collide and Add does not throw.
            var count = 0;
            foreach (Guid guid in Guids)
            {
                var key = "Guid" + count.ToString();
                serialized.Add(key, guid.ToString());
                count = count + 1;
            }

            // No Data key is written for a null reference, and reading such a dictionary back
            // leaves Data untouched.
            if (this.Data != null)
            {
                serialized.Add("Data", context.Project.GetPersistentId(this.Data).Id);
            }

            count = 0;
            foreach (string addPrerequisite in AdditionalPrerequisites)
            {
                var key = "AdditionalPrerequisites" + count.ToString();
                serialized.Add(key, addPrerequisite);//Save all the Prerequisites seperately.
                count = count + 1;
            }

            serialized.Add("UpToDate", this.UpToDate);

            return serialized;
        }

        public void ConvertFromDictionaryOfPrimitives(IProtectedContext context, object transferDataPrimitive)
        {
            // The argument must be a Dictionary<string, object>, or the cast throws. Values are
            // appended to the existing lists rather than replacing them. Name and Data keys are
            // matched exactly and the rest by substring, which Guid0 and AdditionalPrerequisites0
            // satisfy without overlap.
            foreach (KeyValuePair<String, object> property in (Dictionary<string, object>)transferDataPrimitive)
            {
                if (property.Key == "Name")
                {
                    this.Name = (string)property.Value;
                }
                else if (property.Key == "Data")
                {
                    var id = new PersistentDataId((string)property.Value);
                    Data = context.Project.GetPersistedDataReference(id);
                }
                else if (property.Key.Contains("Guid"))
                {
                    Guids.Add(new Guid((string)property.Value));
                }
                else if (property.Key.Contains("AdditionalPrerequisites"))
                {
                    this.AdditionalPrerequisites.Add((string)property.Value);
                }
                else if (property.Key.Contains("UpToDate"))
                {
                    this.UpToDate = (bool)property.Value;
                }
            }
        }

        internal void AddGuid(Guid g)
        {
            Guids.Add(g);
        }

        internal int RemoveGuid(Guid g)
        {
            // Removes only the first match, and an absent Guid leaves the list as is. The return
            // value is the count that remains, for example 0 once the last Guid is removed.
            Guids.Remove(g);
            return Guids.Count;
        }

        internal void AddAdditionalPreqrequisite(string additionalPrerequisite)
        {
            AdditionalPrerequisites.Add(additionalPrerequisite);
        }
    }
}
