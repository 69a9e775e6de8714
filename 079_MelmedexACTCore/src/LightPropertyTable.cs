/*
 * Keeps tabular data column-wise. Value is a dictionary from each descendant's UniqueName to a
 * list holding one cell per row. The descendant properties act as editors for one row at a time.
 * Setting ActiveRow copies that row's cells into them, and SaveActiveRow copies their values back.
 * AddRow and DeleteRow keep RowCount and every column list the same length. IsValid moves
 * ActiveRow across all rows and caches the outcome in ValidState.
 */
using System.Collections.Generic;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Core
{
    public partial class LightPropertyTable : LightPropertyGroup, ISimPropertyTable
    {
        public int RowCount { get; private set; }
        public bool AllowEmpty { get; set; }
        public ValidStateEnum ValidState { get; set; }
        public UpdateStateFreqEnum UpdateStateFreq { get; set; }

        private int _activeRow = -1;

        public LightPropertyTable(string name)
            : base(name, PropertyDisplayEnum.Children)
        {
            Control = "tabulardata";
            IsTable = true;
            _activeRow = -1;
            RowCount = 0;
            AllowEmpty = false;
            UpdateStateFreq = UpdateStateFreqEnum.UpdateOnApply;
            ValidState = ValidStateEnum.StateUnknown;
        }

        /// <summary>
        /// Null before the first AddRow and again after the last row is deleted.
        /// </summary>
        private SerializableDictionary<string, List<object>> DictValue
        {
            get { return (SerializableDictionary<string, List<object>>)Value; }
        }

        /// <summary>
        /// Clear out everything (cells, e.g.)
        /// </summary>
        public void Clear()
        {
            // The count is taken first because DeleteRow decrements RowCount. Index 0 is deleted
            // each time, so 3 rows take three deletions of row 0, and Value ends null.
            int rowCount = RowCount;
            for (int i = 0; i < rowCount; ++i)
            {
                DeleteRow(0);
            }
        }

        /// <summary>
        /// -1 .. n-1 (less than row count). -1 means no selection.
        /// </summary>
        public int ActiveRow
        {
            get { return _activeRow; }
            set
            {
                // not outside what exists
                if (value >= RowCount)
                {
                    return;
                }

                // -1 means no selection
                if (value < -1)
                {
                    return;
                }

                // Setting a row does not save the previously active row first; callers call
                // SaveActiveRow before switching, or those edits are lost.
                _activeRow = value;

                // and update the active cells in boundary
                if (ActiveRow == -1)
                {
                    foreach (ISimProperty property in AllDescendants)
                    {
                        property.Value = null;
                    }
                    return;
                }

                var dictValue = DictValue;
                if (dictValue != null)
                {
                    foreach (ISimProperty property in AllDescendants)
                    {
                        // Descendants added after the first row have no column, so they keep
                        // whatever value they already hold.
                        if (dictValue.ContainsKey(property.UniqueName))
                        {
                            property.Value = dictValue[property.UniqueName][_activeRow];
                        }
                    }
                }
            }
        }

        public void SaveActiveRow()
        {
            if (ActiveRow == -1)
            {
                return;
            }

            var dictValue = DictValue;
            if (dictValue == null)
            {
                return;
            }

            foreach (var property in AllDescendants)
            {
                if (dictValue.ContainsKey(property.UniqueName))
                {
                    dictValue[property.UniqueName][ActiveRow] = property.Value;
                }
            }
        }

        public void AddRow()
        {
            // RowCount is incremented before the check, so the dictionary is built only when going
            // from 0 to 1 row. Its keys are the descendants present at that moment.
            ++RowCount;

            // for the first row, create a new dictionary and assign it the value
            if (RowCount == 1)
            {
                var dictValue = new SerializableDictionary<string, List<object>>();
                Value = dictValue;
                foreach (ISimProperty property in AllDescendants)
                {
                    dictValue.Add(property.UniqueName, new List<object>());
                }
            }

            // Every column gets a null cell, so all lists stay RowCount long.
            foreach (var cellAssignment in DictValue.Values)
            {
                cellAssignment.Add(null);
            }

            // new row gets active
            _activeRow = RowCount - 1;
        }

        public void DeleteRow(int index)
        {
            if (index < 0)
            {
                return;
            }

            if (index >= RowCount)
            {
                return;
            }

            // Accessing DictValue needs no null check here, because the range checks above
            // guarantee at least one row and therefore a dictionary.
            foreach (var entries in DictValue.Values)
            {
                entries.RemoveAt(index);
            }
            --RowCount;
            // Deleting the active row clears the selection; an active row after it shifts down by
            // one.
            if (_activeRow == index)
            {
                _activeRow = -1;
            }
            else if (_activeRow > index)
            {
                --_activeRow;
            }

            // empty overall -> Value = null
            if (RowCount == 0)
            {
                // Dropping the dictionary makes the next AddRow rebuild it from the current
                // descendants.
                Value = null;
            }
        }

        /// <summary>
        /// Overridden to prevent validation message on this level, but only on the level of a specific table row.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                StateMessage = null;

                // When the rows are re-evaluated below, that row check replaces this result
                // entirely.
                var valid = OnValidating();
                if (ValidState == ValidStateEnum.StateInvalid)
                {
                    valid = false;
                }

                // Otherwise the cached ValidState decides, together with OnValidating, so
                // UpdateOnApply tables skip the row scan once their state is known.
                if ((UpdateStateFreq == UpdateStateFreqEnum.UpdateEachTime) || (ValidState == ValidStateEnum.StateUnknown))
                {
                    // nothing defined yet
                    if ((RowCount == 0) && (!AllowEmpty))
                    {
                        valid = false;
                    }
                    else
                    {
                        // check everything
                        valid = true;
                        for (int row = 0; row < RowCount; ++row)
                        {
                            // Each row is loaded into the descendants before they are checked, so
                            // when validation ends ActiveRow is the last row and the editors show
                            // its values.
                            ActiveRow = row;

                            foreach (var property in AllDescendants)
                            {
                                if (property.Visible)
                                {
                                    // dont take care about all subgroups, only those which are displayed in table
                                    if (property.IsGroup)
                                    {
                                        if (((ISimPropertyGroup)property).Display == PropertyDisplayEnum.OnlyActive)
                                        {
                                            valid &= property.IsValid;
                                        }
                                    }
                                    else
                                    {
                                        valid &= property.IsValid;
                                    }
                                }
                            }
                        }
                    }
                }

                ValidState = valid ? ValidStateEnum.StateValid : ValidStateEnum.StateInvalid;

                // A message set during validation by OnValidating is kept; the generic message is
                // used only when none was set.
                if (!valid && (StateMessage == null))
                {
                    StateMessage = Melmedex.Core.Locale.Message.Format("Input required.");
                    StateMessageType = StateMessageTypes.Error;
                }

                return valid;
            }
        }
    }
}
