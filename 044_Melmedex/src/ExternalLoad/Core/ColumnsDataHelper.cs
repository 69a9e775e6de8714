using System;
using System.Collections.Generic;

using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ExternalLoad.Core.DataModel;

namespace Melmedex.ExternalLoad.Core
{
    /// <summary>
    /// Contains helper methods which can be used to operate and query the List<DataReference> property for a section
    /// </summary>
    public static class ColumnsDataHelper
    {
        /// <summary>
        /// Returns the list of columns data for the given section
        /// </summary>
        /// <param name="listExternalLoadColumnData"></param>
        /// <param name="section"></param>
        /// <returns></returns>
        public static List<DataReference> GetColumnsData(this List<DataReference> listExternalLoadColumnData, string section)
        {
            // Like the other methods, a null and an empty section name match here.
            List<DataReference> columnsData = new List<DataReference>();
            IQueryContext context = CurrentContext.AsQueryContext;
            foreach (DataReference columnData in listExternalLoadColumnData)
            {
                string columnSectionName = DataModelHelper.GetProperty<string>(context, columnData, "SectionName");
                if (AreSectionNamesEqual(columnSectionName, section))
                {
                    columnsData.Add(columnData);
                }
            }

            return columnsData;
        }

        /// <summary>
        /// Returns the Section Name to Columns Data mapping based on the sections available in the given list of columns data 
        /// </summary>
        /// <param name="listExternalLoadColumnData"></param>
        /// <returns></returns>
        public static Dictionary<string, List<DataReference>> GetSectionNameToColumnsData(this List<DataReference> listExternalLoadColumnData)
        {
            Dictionary<string, List<DataReference>> mapSectionToColumnsData = new Dictionary<string, List<DataReference>>();
            IQueryContext context = CurrentContext.AsQueryContext;
            foreach (DataReference columnData in listExternalLoadColumnData)
            {
                string columnSectionName = DataModelHelper.GetProperty<string>(context, columnData, "SectionName");
                // Groups columns by SectionName in order of first appearance. A null SectionName
                // would make the dictionary lookup throw.
                if (mapSectionToColumnsData.ContainsKey(columnSectionName))
                {
                    List<DataReference> columnDatas = mapSectionToColumnsData[columnSectionName];
                    columnDatas.Add(columnData);
                }
                else
                {
                    List<DataReference> columnDatas = new List<DataReference>() { columnData };
                    mapSectionToColumnsData.Add(columnSectionName, columnDatas);
                }
            }

            return mapSectionToColumnsData;
        }

        /// <summary>
        /// returns the list of columns count that belong to the given section
        /// </summary>
        /// <param name="listExternalLoadColumnData"></param>
        /// <param name="section"></param>
        /// <returns></returns>
        public static int GetColumnsDataCount(this List<DataReference> listExternalLoadColumnData, string section)
        {
            int count = 0;
            IQueryContext context = CurrentContext.AsQueryContext;
            foreach (DataReference columnData in listExternalLoadColumnData)
            {
                string columnSectionName = DataModelHelper.GetProperty<string>(context, columnData, "SectionName");
                if (AreSectionNamesEqual(columnSectionName, section))
                {
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// Adds the given List<DataReference> list to the master List<DataReference>
        /// </summary>
        /// <param name="listExternalLoadColumnData"></param>
        /// <param name="listNewColumnDataToAdd"></param>
        /// <param name="section"></param>
        public static void AddColumnData(this List<DataReference> listExternalLoadColumnData, List<DataReference> listNewColumnDataToAdd, string section)
        {
            // i is incremented before it is recorded, so each entry is the position just after a
            // matching column. The last entry is then the insertion point right after the
            // section's final column.
            List<int> indicesSection = new List<int>();
            int i = 0;
            IQueryContext context = CurrentContext.AsQueryContext;
            foreach (DataReference columnData in listExternalLoadColumnData)
            {
                i++;
                string columnSectionName = DataModelHelper.GetProperty<string>(context, columnData, "SectionName");
                if (AreSectionNamesEqual(columnSectionName, section))
                {
                    indicesSection.Add(i);
                }
            }

            // When no column belongs to the section, the new columns go at the end of the list.
            if (indicesSection.Count == 0)
            {
                listExternalLoadColumnData.AddRange(listNewColumnDataToAdd);
            }
            else
            {
                int startIndex = indicesSection[indicesSection.Count - 1];
                foreach (DataReference item in listNewColumnDataToAdd)
                {
                    // Incrementing startIndex keeps the new columns in their given order.
                    listExternalLoadColumnData.Insert(startIndex++, item);
                }
            }
        }

        /// <summary>
        /// Removes the given number of columns at the end for the given section
        /// </summary>
        /// <param name="listExternalLoadColumnData"></param>
        /// <param name="columnsToRemove"></param>
        /// <param name="section"></param>
        public static void RemoveColumnsDataAtTheEnd(this List<DataReference> listExternalLoadColumnData, int columnsToRemove, string section)
        {
            // Here i is recorded before being incremented, so entries are the exact positions of
            // the section's columns, in ascending order.
            List<int> indicesSection = new List<int>();
            int i = 0;
            IQueryContext context = CurrentContext.AsQueryContext;
            foreach (DataReference columnData in listExternalLoadColumnData)
            {
                string columnSectionName = DataModelHelper.GetProperty<string>(context, columnData, "SectionName");
                if (AreSectionNamesEqual(columnSectionName, section))
                {
                    indicesSection.Add(i);
                }

                i++;
            }

            if (columnsToRemove > indicesSection.Count)
            {
                throw new InvalidOperationException("columns to Remove is greater than number of items present");
            }

            // Removing from the highest index downwards keeps the lower recorded positions valid
            // after each removal.
            for (i = 1; i <= columnsToRemove; i++)
            {
                listExternalLoadColumnData.RemoveAt(indicesSection[indicesSection.Count - i]);
            }
        }

        /// <summary>
        /// Treats null and empty as the same section name, so unnamed columns group together.
        /// </summary>
        private static bool AreSectionNamesEqual(string section1, string section2)
        {
            if (section1 == section2 || (string.IsNullOrEmpty(section1) && string.IsNullOrEmpty(section2)))
            {
                return true;
            }

            return false;
        }
    }
}
