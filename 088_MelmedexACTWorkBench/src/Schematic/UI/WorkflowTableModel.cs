/*
 * Feeds the properties table from the selected builder block. SetSelection builds a Name and a
 * Value column and one row per block property, each row tagged with its property. GetCellData
 * reads the property back from the row tag, showing the name in column 0 and a value editor in
 * column 1, and SetCellValue writes edits through the owning block before notifying observers.
 * Each selection replaces both lists with new ones, so lists handed out earlier keep the previous
 * selection.
 */
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;
using Melmedex.Utilities.Table;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ACT.WorkBench.Schematic.UI
{
	[TableModel()]
	public class WorkflowTableModel : TableModel {
        public WorkflowTableModel() {
        }

		List<Melmedex.Utilities.Table.Column> _columns = new List<Melmedex.Utilities.Table.Column>();
		List<Melmedex.Utilities.Table.Row> _rows = new List<Melmedex.Utilities.Table.Row>();

		public override TableCellInfo GetCellData(Melmedex.Utilities.Table.Row row, Melmedex.Utilities.Table.Column column) {
			TableCellInfo info = null;

			var prop = row.Tag as WorkflowProperty;
			switch (column.Index) {
                case 0:
                    info = new TableCellInfo(prop.Name, true);
                    info.Tag = prop;
                    break;
                case 1:
                    // File and directory paths get a browse button that runs the file or folder
                    // browse operation; every other spec uses its own editor.
                    if (prop.Spec is FilePathSpec) {
                        info = new TableCellInfo(new Melmedex.UI.GuiOperationSpec(), prop.Value, prop.ReadOnly);
                        info.ShowEditButton = true;
                        info.ButtonText = "select file...";
                        info.EditInfo = new EditInfo(UIManager.Instance.GuiOperationRegistry.GetMetaDataForType(typeof(Melmedex.UI.Standard.Actions.PathBrowse)), new PropertyEditActionArgs() { OriginalValue = "" });
                    } else if (prop.Spec is DirectoryPathSpec) {
                        info = new TableCellInfo(new Melmedex.UI.GuiOperationSpec(), prop.Value, prop.ReadOnly);
                        info.ShowEditButton = true;
                        info.ButtonText = "select folder...";
                        info.EditInfo = new EditInfo(UIManager.Instance.GuiOperationRegistry.GetMetaDataForType(typeof(Melmedex.UI.Standard.Actions.DirBrowse)), new PropertyEditActionArgs() { OriginalValue = "" });
                    } else {
                        info = new TableCellInfo(prop.Spec, prop.Value, prop.ReadOnly);
                    }
                    info.Tag = prop;
                    // Example: a new task's required Application Path starts with IsSet false, so
                    // its value cell is yellow until the property is marked set.
                    info.BackColor = prop.IsSet ? Palette.White : Palette.Yellow;
                    break;
                // Any column past the two returns null.
                default:
                    info = null;
                    break;
            }
	
			return info;
		}

		public override List<Melmedex.Utilities.Table.Column> GetColumns() {
			return _columns;
		}

		public override List<Melmedex.Utilities.Table.Row> GetRows() {
			return _rows;
		}

		public override bool SetCellValue(Melmedex.Utilities.Table.Row row, Melmedex.Utilities.Table.Column column, string value) {
            try {
                var prop = row.Tag as WorkflowProperty;
                // Any exception, including one from a row without a property tag, reports the edit
                // as rejected and skips the notification.
                prop.Owner.SetProperty(prop.Name, value);
            } catch (Exception) {
                return false;
            }
			this.NotifyObservers(new ViewModelEvent(ViewModelEvent.UPDATE, Name));
			return true;
        }

		internal void SetSelection(WorkflowBuilderBlock selection)
		{
			// With a null selection both lists stay empty, so the table shows no columns at all.
			_columns = new List<Melmedex.Utilities.Table.Column>();
			_rows = new List<Melmedex.Utilities.Table.Row>();

			if (selection != null) {
				AddHeaderEntries();

				// Rows are numbered 0, 1, 2 and so on in the order the block's property collection
				// yields its values.
				int i = 0;
				foreach (var prop in selection.GetProperties().Values) {
					_rows.Add(new Melmedex.Utilities.Table.Row(i) {
						Tag = prop
					});
					i++;
				}
			}
		}
		
		private void AddHeaderEntries() {
            _columns.Add(new Melmedex.Utilities.Table.Column("Name", 0));
            _columns.Add(new Melmedex.Utilities.Table.Column("Value", 1));
		} 
    }
}
