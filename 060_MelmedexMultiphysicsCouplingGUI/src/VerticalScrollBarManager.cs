/*
 * Remembers, per solution-information file path, whether the view should follow the end of the
 * file, its scroll position, and its text selection start and length, so these can be restored
 * when the same file is shown again. Each setting lives in its own dictionary keyed by the model's
 * FilePath, so the four are independent and one can be stored while others are absent. Getters
 * fall back to a caller-given default, or to true for tailing. Setters do nothing when the model,
 * its SolutionInformation or its FilePath is null. Entries are never removed, so the dictionaries
 * grow with each distinct path.
 */
using System.Collections.Generic;
using Melmedex.MultiphysicsCoupling.Core.Core;

namespace Melmedex.MultiphysicsCoupling.GUI
{
    class VerticalScrollBarManager
    {
        /// <summary>
        /// Keys are file paths compared by the default string comparer, so paths that differ only
        /// in case or in separators count as different files.
        /// </summary>
        Dictionary<string, bool> tailSettings = new Dictionary<string, bool>();
        Dictionary<string, int> scrollValues = new Dictionary<string, int>();
        Dictionary<string, int> selectionPositions = new Dictionary<string, int>();
        Dictionary<string, int> selectionLengths = new Dictionary<string, int>();

        /// <summary>
        /// Returns true unless a value was stored for this path, so a file never seen before is
        /// tailed by default.
        /// </summary>
        public bool GetShouldTail(SolutionInformationModel solInfo)
        {
            bool result = true;
            if (solInfo != null &&
                solInfo.SolutionInformation != null &&
                solInfo.SolutionInformation.FilePath != null &&
                tailSettings.ContainsKey(solInfo.SolutionInformation.FilePath))
            {
                result = tailSettings[solInfo.SolutionInformation.FilePath];
            }
            return result;
        }
        /// <summary>
        /// Adds the path on first use and overwrites it afterwards, so repeated calls never throw
        /// on a duplicate key.
        /// </summary>
        public void SetShouldTail(SolutionInformationModel solInfo , bool tail)
        {
            if (solInfo != null &&
                solInfo.SolutionInformation != null &&
                solInfo.SolutionInformation.FilePath != null )
            {
                if( tailSettings.ContainsKey(solInfo.SolutionInformation.FilePath) )
                {
                    tailSettings[solInfo.SolutionInformation.FilePath] = tail;
                }
                else
                {
                    tailSettings.Add(solInfo.SolutionInformation.FilePath, tail);
                }
            }
        }

        /// <summary>
        /// Example: with nothing stored, GetScrollValue(model, 0) returns 0; after
        /// SetScrollValue(model, 120) it returns 120 for any model whose FilePath is the same
        /// string.
        /// </summary>
        public int GetScrollValue(SolutionInformationModel solInfo, int defaultValue)
        {
            int result = defaultValue;
            if (solInfo != null &&
                solInfo.SolutionInformation != null &&
                solInfo.SolutionInformation.FilePath != null &&
                scrollValues.ContainsKey(solInfo.SolutionInformation.FilePath))
            {
                result = scrollValues[solInfo.SolutionInformation.FilePath];
            }
            return result;
        }

        public void SetScrollValue(SolutionInformationModel solInfo, int value)
        {
            if (solInfo != null &&
                solInfo.SolutionInformation != null &&
                solInfo.SolutionInformation.FilePath != null)
            {
                if (scrollValues.ContainsKey(solInfo.SolutionInformation.FilePath))
                {
                    scrollValues[solInfo.SolutionInformation.FilePath] = value;
                }
                else
                {
                    scrollValues.Add(solInfo.SolutionInformation.FilePath, value);
                }
            }
        }

        /// <summary>
        /// Start and length are stored separately, so one may be known while the other still falls
        /// back to its default.
        /// </summary>
        public int GetSelectionStart(SolutionInformationModel solInfo, int defaultValue)
        {
            int result = defaultValue;
            if (solInfo != null &&
                solInfo.SolutionInformation != null &&
                solInfo.SolutionInformation.FilePath != null &&
                selectionPositions.ContainsKey(solInfo.SolutionInformation.FilePath))
            {
                result = selectionPositions[solInfo.SolutionInformation.FilePath];
            }
            return result;
        }

        public void SetSelectionStart(SolutionInformationModel solInfo, int start)
        {
            if (solInfo != null &&
                solInfo.SolutionInformation != null &&
                solInfo.SolutionInformation.FilePath != null)
            {
                if (selectionPositions.ContainsKey(solInfo.SolutionInformation.FilePath))
                {
                    selectionPositions[solInfo.SolutionInformation.FilePath] = start;
                }
                else
                {
                    selectionPositions.Add(solInfo.SolutionInformation.FilePath, start);
                }
            }
        }

        public int GetSelectionLength(SolutionInformationModel solInfo, int defaultValue)
        {
            int result = defaultValue;
            if (solInfo != null &&
                solInfo.SolutionInformation != null &&
                solInfo.SolutionInformation.FilePath != null &&
                selectionLengths.ContainsKey(solInfo.SolutionInformation.FilePath))
            {
                result = selectionLengths[solInfo.SolutionInformation.FilePath];
            }
            return result;
        }

        /// <summary>
        /// A null model or path drops the value silently rather than throwing, so a later get
        /// returns the caller's default.
        /// </summary>
        public void SetSelectionLength(SolutionInformationModel solInfo, int length)
        {
            if (solInfo != null &&
                solInfo.SolutionInformation != null &&
                solInfo.SolutionInformation.FilePath != null)
            {
                if (selectionLengths.ContainsKey(solInfo.SolutionInformation.FilePath))
                {
                    selectionLengths[solInfo.SolutionInformation.FilePath] = length;
                }
                else
                {
                    selectionLengths.Add(solInfo.SolutionInformation.FilePath, length);
                }
            }
        }
    }
}
