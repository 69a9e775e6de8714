using Melviren.TabularData;

namespace Melmedex.EngineeringData.Utilities
{
    /// <summary>
    /// Lookups by name and qualifiers over tabular data. Each returns null when nothing matches,
    /// and GetSheetInfo also returns null when the match is ambiguous.
    /// </summary>
    public static class TabularDataHelper
    {
        /// <summary>
        /// Gets the specified qualifier from the qualifier iterator for a variable.
        /// </summary>
        /// <param name="qualifierIter">The qualifier iterator for a variable.</param>
        /// <param name="qualifierName">Name of the qualifier whose qualification is to be returned.</param>
        /// <returns>This function returns the specifeid variable's qualifier.</returns>
        public static IQualifier GetQualifier(IQualifierIter qualifierIter, string qualifierName)
        {
            // The iterator is reset before and after the search, so callers always get it back at
            // the start, whether or not a match was found.
            qualifierIter.Reset();
            IQualifier reqdQualifier = null;
            while (qualifierIter.MoveNext())
            {
                // Names are compared ordinally, so case matters.
                if (qualifierIter.Current.Name == qualifierName)
                {
                    reqdQualifier = qualifierIter.Current;
                    qualifierIter.Reset();
                    return reqdQualifier;
                }
            }

            qualifierIter.Reset();
            return reqdQualifier;
        }

        /// <summary>
        /// Compare qualifiers.
        /// </summary>
        /// <param name="qualifierIterLeft">Qualifier iterator whose qualifications are to be compared.</param>
        /// <param name="qualifierIterRight">Qualifier iterator whose qualifications are to be compared.</param>
        public static bool QualifierEquals(IQualifierIter qualifierIterLeft, IQualifierIter qualifierIterRight)
        {
            if (qualifierIterLeft == null && qualifierIterRight == null)
            {
                return true;
            }

            // Counting first lets a size mismatch return false without comparing any items.
            int qiLeftCount = 0, qiRightCount = 0;

            if (qualifierIterLeft != null)
            {
                qualifierIterLeft.Reset();
                while (qualifierIterLeft.MoveNext())
                {
                    qiLeftCount++;
                }
            }

            if (qualifierIterRight != null)
            {
                qualifierIterRight.Reset();
                while (qualifierIterRight.MoveNext())
                {
                    qiRightCount++;
                }
            }

            // One of the Iterators is null and the other one is empty, hence they are ==
            if (qualifierIterLeft != null && qualifierIterRight == null && qiLeftCount == 0)
            {
                return true;
            }
            else if (qualifierIterRight != null && qualifierIterLeft == null && qiRightCount == 0)
            {
                return true;
            }
            // If the qualifiers counts are different then they can't be ==
            else if (qiLeftCount != qiRightCount)
            {
                return false;
            }

            // Compare item by item, both ways, so left {a,a} and right {a,b} do not count as
            // equal.
            if (!EachFoundIn(qualifierIterLeft, qualifierIterRight) || !EachFoundIn(qualifierIterRight, qualifierIterLeft))
            {
                return false;
            }
            qualifierIterLeft.Reset();
            qualifierIterRight.Reset();

            return true;
        }

        /// <summary>
        /// True when every qualifier of the first iterator has a qualifier of the same name and
        /// qualification in the second.
        /// </summary>
        private static bool EachFoundIn(IQualifierIter qualifierIterLeft, IQualifierIter qualifierIterRight)
        {
            qualifierIterLeft.Reset();
            while (qualifierIterLeft.MoveNext())
            {
                qualifierIterRight.Reset();
                bool bQualMatch = false;
                // Duplicates are not paired one-to-one, so left {a,a,b} and right {a,b,b} also
                // count as equal.
                while (qualifierIterRight.MoveNext())
                {
                    if ((qualifierIterLeft.Current.Name == qualifierIterRight.Current.Name) &&
                        (qualifierIterLeft.Current.Qualification == qualifierIterRight.Current.Qualification))
                    {
                        bQualMatch = true;
                        break;
                    }
                }

                if (!bQualMatch)
                {
                    // An early false return leaves both iterators partway through, not reset.
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Gets the sheet info block of a particular sheet specified by name and set of qualifiers.
        /// If no sheet name is given, the only sheet present in the tabular data is returned.
        /// </summary>
        /// <param name="worksheet">The tabular data interface.</param>
        /// <param name="sheetName">The desired sheet name.</param>
        /// <param name="qualifierIter">The qualifier iterator for the sheet.</param>
        /// <returns>The sheetinfo block exactly matching the sheet name and the qualifier.</returns>
        public static ISheetInfo GetSheetInfo(ITabularData worksheet, string sheetName, IQualifierIter qualifierIter)
        {
            ISheetInfo newVersionSheet = null;

            // Compare the sheet name and qualifiers.
            int newVersionFlag = 0;
            ISheetInfoIter sheetInfoIterator = worksheet.GetSheetInfoIter();
            while (sheetInfoIterator.MoveNext())
            {
                // A null sheetName can still match a sheet whose Name is null and whose qualifiers
                // are equal.
                if ((sheetInfoIterator.Current.Name == sheetName) &&
                    TabularDataHelper.QualifierEquals(sheetInfoIterator.Current.QualifierList, qualifierIter))
                {
                    return sheetInfoIterator.Current;
                }
                else if (string.IsNullOrEmpty(sheetName)) // Return the only sheet that we may encounter, e.g. while reading project XML
                {
                    newVersionSheet = sheetInfoIterator.Current;
                    newVersionFlag++;
                }
            }

            // If there is more than one sheet in the tabular data, then there is something wrong and we return null in this case
            if (newVersionFlag > 1)
            {
                return null;
            }

            return newVersionSheet;
        }

        /// <summary>
        /// Gets the sheet matching the specific sheet name and set of qualifiers.
        /// </summary>
        /// <param name="worksheetWrite">The interface to write/save the tabular data.</param>
        /// <param name="sheetName">The desired sheet name.</param>
        /// <param name="qualifierIter">The qualifier iterator for the sheet.</param>
        /// <returns>The sheet exactly matching the sheet name and the qualifier.</returns>
        public static ISheet GetSheet(ITabularDataWrite worksheetWrite, string sheetName, IQualifierIter qualifierIter)
        {
            ISheetInfo sheetInfo = TabularDataHelper.GetSheetInfo(worksheetWrite, sheetName, qualifierIter);
            if (sheetInfo == null)
            {
                return null;
            }

            return worksheetWrite.GetSheet(sheetInfo);
        }

        /// <summary>
        /// Gets the specified variable data from the specifeid sheet.
        /// </summary>
        /// <param name="worksheet">Tabular data interface.</param>
        /// <param name="sheetInfo">Sheet info block containing the matching sheet name and qualifier.</param>
        /// <param name="variableName">Name of the required variable.</param>
        /// <param name="qualifierIter">Qualifiers of the required variable.</param>
        /// <returns>The iterator for the required variable.</returns>
        public static IVariableDataIter GetVariableDataIter(ITabularData worksheet, ISheetInfo sheetInfo, string variableName, IQualifierIter qualifierIter)
        {
            // Call this to initialize this. It doesn't hurt.
            worksheet.GetVariableInfoIter(sheetInfo);
            IVariableInfo variableInfo = TabularDataHelper.GetVariableInfo(worksheet, sheetInfo, variableName, qualifierIter);
            if (variableInfo == null)
            {
                return null;
            }

            return worksheet.GetVariableDataIter(sheetInfo, variableInfo);
        }

        /// <summary>
        /// Gets the number of data entries in the specified variable.
        /// </summary>
        /// <param name="variableIter">Variable iterator.</param>
        /// <returns>The number of data entries in the specified variable.</returns>
        public static int GetVariableSize(IVariableDataIter variableIter)
        {
            variableIter.Reset();
            int variableCount = 0;
            while (variableIter.MoveNext())
            {
                variableCount++;
            }

            variableIter.Reset();

            return variableCount;
        }

        /// <summary>
        /// Gets the variable data table matching the iven variable name and a set of qualifiers.
        /// </summary>
        /// <param name="worksheetIntf">The tabular data interface.</param>
        /// <param name="sheetInfo">Sheet info for the variable.</param>
        /// <param name="variableName">The desired variable name.</param>
        /// <param name="qualifierIter">The qualifier iterator for the variable.</param>
        /// <returns>The variable data exactly matching the name and qualifier supplied.</returns>
        public static IVariableInfo GetVariableInfo(ITabularData worksheetIntf, ISheetInfo sheetInfo, string variableName, IQualifierIter qualifierIter)
        {
            IVariableInfoIter variableInfoIter = worksheetIntf.GetVariableInfoIter(sheetInfo);
            while (variableInfoIter.MoveNext())
            {
                if (variableInfoIter.Current.Name == variableName &&
                    TabularDataHelper.QualifierEquals(variableInfoIter.Current.QualifierList, qualifierIter))
                {
                    return variableInfoIter.Current;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the variable matching the variable name and set of qualifiers.
        /// </summary>
        /// <param name="worksheetWrite">The interface to write/save the tabular data.</param>
        /// <param name="sheetInfo">Sheet info block of the sheet containing the required variable.</param>
        /// <param name="variableName">The desired variable name.</param>
        /// <param name="qualifierIter">The qualifier iterator for the variable.</param>
        /// <returns>The variable exactly matching the variable name and the qualifier.</returns>
        public static IVariable GetVariable(ITabularDataWrite worksheetWrite, ISheetInfo sheetInfo, string variableName, IQualifierIter qualifierIter)
        {
            // The sheet is fetched before the variable is looked up and is not checked for null.
            ISheet sheetWrite = worksheetWrite.GetSheet(sheetInfo);
            IVariableInfo varInfoWrite = TabularDataHelper.GetVariableInfo(worksheetWrite, sheetInfo, variableName, qualifierIter);
            if (varInfoWrite == null)
            {
                return null;
            }

            return sheetWrite.GetVariable(varInfoWrite);
        }
    }
}
