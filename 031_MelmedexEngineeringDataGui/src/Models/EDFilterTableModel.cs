using System.Collections.Generic;

using Melmedex.Core.DataModel;
using Melmedex.UI.Views;
using Melmedex.UI.Toolkit.Drawing;

namespace Melmedex.EngineeringData.Gui.Models
{
    // Overriding to properlly handle restoring selection
    class EDFilterTableModel : TabularDataFilterTableModel
    {
        /// <summary>
        /// Set by the owner before the UI state is adjusted; it selects which remembered cell is
        /// restored.
        /// </summary>
        public DataReference DataReferenceForFilterTable;

        // used to hold the filter table selection when user 
        // switching tabs in table control or refreshing cache etc.
        Dictionary<DataReference, Point> _selectedCells = new Dictionary<DataReference, Point>(); // type, location
        /// <summary>
        /// Cached at construction from UIState; it is null if UIState is not a TableViewUIState,
        /// and AdjustSavedUIState would then fail.
        /// </summary>
        TableViewUIState _internalUIState;

        /// <summary>
        /// gets the _selectedCells, the user remembered location of the cell for the filter table
        /// </summary>

        public Dictionary<DataReference, Point> SelectedFilterTableCells
        {
            get
            {
                return _selectedCells;
            }
        }

        public TableViewUIState internalUIState
        {
            get
            {
                return _internalUIState;
            }
        }

        public EDFilterTableModel(TabularDataTableModel owner) : base(owner)
        {
            _internalUIState = this.UIState as TableViewUIState;
        }

        /// <summary>
        /// Restores the focused cell per filter table before the base class applies the saved
        /// state, so the base sees the adjusted focus.
        /// </summary>
        protected override void AdjustSavedUIState(View view, bool forModelHook)
        {
            var tag = internalUIState.SelectedTag as SelectionTag;
            if (tag != null)
            {
                //the last time it was focused was the same filter table for graph type
                if (DataReferenceForFilterTable == tag.PropertyDataDataReference)
                {
                    //graph changed tabs up occured so the different bar chart filter table wants to 
                    //retain the last focused cell it had
                    if ((GetRows().Count > _selectedCells[DataReferenceForFilterTable].X) &&
                        (GetColumns().Count >= (_selectedCells[DataReferenceForFilterTable].Y + 1)))
                    {
                        // The row check uses Count > X and the column check uses Count >= Y + 1,
                        // so both require the index to lie inside the table, e.g. 5 rows allow X
                        // up to 4.
                        internalUIState.SetFocusedCell(_selectedCells[DataReferenceForFilterTable].X,
                            _selectedCells[DataReferenceForFilterTable].Y, null, null);
                    }
                    else
                    {
                        // Falls back to row 1, column 0 when the remembered cell no longer fits;
                        // row 0 is not used as the focus target.
                        internalUIState.SetFocusedCell(1, 0, null, null);
                    }
                }
                else
                {
                    // On this branch the key may be absent, so it is checked first; the branch
                    // above indexes the dictionary without a check and throws if no cell was
                    // stored.
                    if (_selectedCells.ContainsKey(DataReferenceForFilterTable))
                    {
                        //graph changed tabs from one graph to a different one that has been focused before
                        //set the cell to the remembered cell for that graph
                        internalUIState.SetFocusedCell(_selectedCells[DataReferenceForFilterTable].X,
                            _selectedCells[DataReferenceForFilterTable].Y, null, null);
                    }
                    else
                    {                            
                        // A filter table seen for the first time starts focused on row 1, column
                        // 0.
                        internalUIState.SetFocusedCell(1, 0, null, null);
                    }
                }
            }

            base.AdjustSavedUIState(view, forModelHook);
        }
        
    }
}
