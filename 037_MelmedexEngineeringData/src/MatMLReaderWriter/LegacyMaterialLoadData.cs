/*
 * Keeps, for each loaded material, three lookup tables keyed by id: parameter details, property
 * details and measurement technique names. Add methods fill these tables and Get methods read
 * them. The Get methods use a try-style pattern: they return a bool and pass the value out. Each
 * Add uses Dictionary.Add, so a repeated or null id throws instead of replacing the earlier entry.
 * The NewPRLoadData override makes the property entries LegacyPRLoadData, so they can reach these
 * tables through their parent.
 */
using System;
using System.Collections.Generic;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities; 

namespace Melmedex.EngineeringData.MatMLReaderWriter
{
    public class LegacyMaterialLoadData : MaterialLoadData
    {
        protected Dictionary<string, PADetails> _paDetailsDict = new Dictionary<string, PADetails>();
        protected Dictionary<string, PRDetails> _prDetailsDict = new Dictionary<string, PRDetails>();
        protected Dictionary<string, string> _mTechDict = new Dictionary<string, string>();         

        internal LegacyMaterialLoadData(SharedLoadData sharedData, ThreadSafeWorkItem readFunction, ThreadSafeWorkItem finalizeFunction, CustomXmlTextReader reader)
            : base(sharedData, readFunction, finalizeFunction, reader)
        {
        }

        public override PRLoadData NewPRLoadData(ThreadSafeWorkItem readFunction, ThreadSafeWorkItem createFunction, CustomXmlTextReader reader)
        {
            LegacyPRLoadData prLoadData;
            lock (this.PRLoadDataListLock)
            {
                // The index passed is the list count before the Add. The first entry therefore
                // gets 0 and the second gets 1. Because the count and the Add happen under the
                // same lock, each index is unique and equals the entry's position in the list.
                prLoadData = new LegacyPRLoadData(this, readFunction, createFunction, reader, _prLoadDataList.Count);

                _prLoadDataList.Add((PRLoadData)prLoadData);
            }

            return prLoadData;
        }

        public void AddPADetails(PADetails details)
        {            
                _paDetailsDict.Add(details.Id, details);
        }

        public void AddPRDetails(PRDetails details)
        {           
                _prDetailsDict.Add(details.Id, details);
        }

        public void AddMeasurementTechniqueDetails(string id, string name)
        {           
                _mTechDict.Add(id, name);           
        }

        /// <summary>
        /// An unknown id yields false with details set to null. The measurement technique lookup
        /// below yields string.Empty instead of null.
        /// </summary>
        public bool GetPADetails(string id, out PADetails details)
        {
            if (!_paDetailsDict.ContainsKey(id))
            {
                details = null;
                return false;
            }

            details = _paDetailsDict[id];

            return true;
        }

        public bool GetPRDetails(string id, out PRDetails details)
        {
            if (!_prDetailsDict.ContainsKey(id))
            {
                details = null;
                return false;
            }

            details = _prDetailsDict[id];

            return true;
        }

        public bool GetMeasurementTechniqueDetails(string id, out string name)
        {
            if (!_mTechDict.ContainsKey(id))
            {
                name = string.Empty;
                return false;
            }

            name = _mTechDict[id];

            return true;
        }
    }
}
