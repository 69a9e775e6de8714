/*
 * Tracks one piece of transfer data: a name, a data reference, an up-to-date flag, a list of GUIDs
 * and a list of prerequisite names. ConvertToDictionaryOfPrimitives flattens it into string keys
 * with string or bool values, numbering the list entries. ConvertFromDictionaryOfPrimitives reads
 * such a dictionary back into an existing instance. Copy returns a new instance with its own lists
 * but the same data reference.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using System.Xml.Serialization;
using Melmedex.Core.Commands;

namespace Melmedex.Meshing.Core.DataModel
{
    public class TransferData
    {
        public List<Guid> Guids;
        public DataReference Data;
        public string Name;
        public bool UpToDate;
        public List<string> AdditionalPrerequisites;

        public TransferData(string dataType)
        {
            Name = dataType;
            Guids = new List<Guid>();
            UpToDate = false;
            AdditionalPrerequisites = new List<string>();
        }

        /// <summary>
        /// The caller's list is stored as is, not copied, so later changes through either reference
        /// are shared.
        /// </summary>
        public TransferData(string dataType, List<string> additionalPrerequisites)
        {
            Name = dataType;
            Guids = new List<Guid>();
            UpToDate = false;
            AdditionalPrerequisites = additionalPrerequisites;
        }

        public TransferData Copy()
        {
            // Both lists are replaced with fresh copies, so editing the copy's lists leaves this
            // instance unchanged.
            TransferData copyData = new TransferData(Name);
            copyData.Data = Data;
            copyData.UpToDate = UpToDate;
            copyData.Guids = new List<Guid>(Guids);
            copyData.AdditionalPrerequisites = new List<string>(AdditionalPrerequisites);
            return copyData;
        }

        public Dictionary<string, object> ConvertToDictionaryOfPrimitives(IProtectedContext context)
        {
            Dictionary<string, object> primitive = new Dictionary<string, object>();
            primitive.Add("Name", Name);

            int i = 0;
            string key;
            foreach (var item in Guids)
            {
                // Keys count from zero in list order; for example, two GUIDs give "Guid0" and
                // "Guid1".
                key = "Guid" + i.ToString();
                primitive.Add(key, item.ToString());
                i++;
            }


            if (Data != null)
            {
                // The reference is stored as its persistent ID string, and the "Data" key is left
                // out when Data is null.
                primitive.Add("Data", context.Project.GetPersistentId(Data).Id);
            }

            i = 0;
            string key1;
            foreach (var item in AdditionalPrerequisites)
            {
                key1 = "AdditionalPrerequisites" + i.ToString();
                primitive.Add(key1, item);
                i++;
            }

            primitive.Add("UpToDate", UpToDate);
            return primitive;
        }

        /// <summary>
        /// Keys are matched by Contains, and entries are appended to the lists, so reading into an
        /// instance that already holds GUIDs or prerequisites adds to them.
        /// </summary>
        public void ConvertFromDictionaryOfPrimitives(IProtectedContext context, object transferDataPrimitive)
        {
            foreach (var item in (Dictionary<string, object>)transferDataPrimitive)
            {
                if (item.Key == "Name")
                {
                    Name = (string)item.Value;
                }
                else if (item.Key == "Data")
                {
                    var id = new PersistentDataId((string)item.Value);
                    Data = context.Project.GetPersistedDataReference(id);
                }
                else if (item.Key.Contains("Guid"))
                {
                    Guids.Add(new Guid((string)item.Value));
                }
                else if (item.Key.Contains("AdditionalPrerequisites"))
                {
                    AdditionalPrerequisites.Add((string)item.Value);
                }
                else if (item.Key.Contains("UpToDate"))
                {
                    UpToDate = (bool)item.Value;
                }
            }
        }

        internal void AddGuid(Guid g)
        {
            Guids.Add(g);
        }

        internal int RemoveGuid(Guid g)
        {
            Guids.Remove(g);
            // Removes only the first matching GUID; a GUID that is absent leaves the list
            // unchanged. The method returns the remaining count.
            return Guids.Count;
        }

        internal void AddAdditionalPreqrequisite(string additionalPrerequisite)
        {
            AdditionalPrerequisites.Add(additionalPrerequisite);
        }
    }
}
