// Stand-in of the host framework's tabular data table model (see README): the members 018's table model overrides.
using Melmedex.Core.DataSpecs;
using Melviren.TabularData;
using Melmedex.Utilities.Registry;

namespace Melmedex.UI.Views
{
    public abstract partial class TabularDataTableModel
    {
        protected virtual bool AllowChangeUnit(IVariableInfo varInfo) { return true; }

        protected virtual DataSpec GenerateSpecForVariable(ISheetInfo sheet, IVariableInfo varInfo) { return null; }

        protected virtual string GetDisplayText(double value) { return value.ToString(); }

        protected virtual void InitFromRegistry(RegistryKey modelKey) { }

        protected virtual void SaveToRegistry(RegistryKey modelKey) { }

        /// <summary>Whether values pasted over several cells are set in one command.</summary>
        protected virtual bool SetBulkValueInSingleCommand { get { return false; } }

        protected virtual bool ShowUnitRowForSheet(ISheetInfo sheet) { return true; }

        /// <summary>Whether the table takes no edits.</summary>
        protected bool _isReadOnly;

        /// <summary>Whether the table shows a row of units under its header.</summary>
        protected bool ShowUnitRow { get; set; } = true;
    }
}
