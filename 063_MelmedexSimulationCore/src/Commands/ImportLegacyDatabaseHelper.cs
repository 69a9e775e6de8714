using System.Collections.Generic;
using Melmedex.Core.DataModel;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// A record whose LegacyDSDBPath is null makes the dictionary lookup throw
    /// ArgumentNullException.
    /// </summary>
    public static class ImportLegacyDatabaseHelper
    {
        #region Local Variables

        /// <summary>
        /// These tables are static, so their contents stay for the whole process and are shared by
        /// every caller.
        /// </summary>
        public static Dictionary<string, string> cellNameDict = new Dictionary<string, string>();

        public static class LegacyDBConnHlpr
        {
            public static Dictionary<string, DataReference> connectionSystemDic = new Dictionary<string, DataReference>();
        }

        #endregion //Local Variables

        #region WorkListBuilder

        /// <summary>
        /// Builds a worklist for each model by grouping the legacy data by its database path
        /// </summary>
        /// <param name="lstLegacyDSDBData"></param>
        /// <param name="modelsMap"></param>
        public static void BuildModelWorkList(List<legacyDSDBDataHelper> lstLegacyDSDBData, Dictionary<string, legacyModel> modelsMap)
        {
            // For every model (legacyDSDBDataHelper)
            foreach (legacyDSDBDataHelper legacyData in lstLegacyDSDBData)
            {
                // if the modelsMap already has an entry for it
                if (modelsMap.ContainsKey(legacyData.LegacyDSDBPath))
                {
                    // Make a new detail associating the environment id with the legacy DSDB info
                    modelsMap[legacyData.LegacyDSDBPath].ModelDetailList.Add(new global::Melmedex.Simulation.Core.Commands.legacyModel.modelDetail(legacyData.EnvID, legacyData));
                }
                else
                {
                    // The first record for a path creates the model. Later records with the same
                    // path only add details to it, so repeated paths never cause a duplicate-key
                    // exception.
                    legacyModel newModel = new legacyModel(legacyData);

                    // Add the new model / key combo to the dictionary
                    modelsMap.Add(legacyData.LegacyDSDBPath, newModel);
                }
            }
            // Sort the detail list of each model
            foreach (KeyValuePair<string, legacyModel> model in modelsMap)
            {
                // Sorting runs once, after every record is grouped, so detail lists are never
                // sorted while still growing. Entries the caller's map already held before this
                // call are sorted again too.
                model.Value.SortModelDetailList();
            }
        }
        #endregion // WorkListBuilder
    }
}
