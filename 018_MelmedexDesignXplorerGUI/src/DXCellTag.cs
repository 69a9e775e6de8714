/*
 * Bundles the context a grid cell carries (its sheet, row entity, variable, row position within
 * the sheet and design set), fixed in the constructor and read back through properties. The sheet
 * getter unwraps a presentation wrapper, and the sheet's data reference is derived from that
 * unwrapped sheet.
 */
using Melviren.TabularData;
using Melmedex.Core.DataModel;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.Utils;

namespace Melmedex.DesignXplorer.GUI
{
    #region --- Misc ---
    class DXCellTag
    {
        readonly IDXSheetInfo _sheet;

        #region --- Misc ---
        public DXCellTag(IDXSheetInfo sheet, DataReference rowEntity, IVariableInfo variable, int sheetRowIndex, IDesignSet dset)
        {
            _sheet = sheet;
            RowEntity = rowEntity;
            SheetRowIndex = sheetRowIndex;
            DesignSet = dset;
            Variable = variable;
        }
        #endregion

        #region --- Public Properties ---
        public IDXSheetInfo Sheet
        {
            get 
            {
                // Only a PresentationSheetInfo is unwrapped, one level deep; any other stored
                // sheet, null included, is returned as it is.
                PresentationSheetInfo pSheet = _sheet as PresentationSheetInfo;
                if (pSheet == null)
                    return _sheet;
                return pSheet.WrappedSheetInfo;
            }
        }

        public DataReference SheetEntity
        {
            // Goes through Sheet, so a wrapper is unwrapped first. The unwrapped sheet has to be a
            // DataObject, because the cast result is used without a null check.
            get { return (Sheet as Core.DataModel.DataObjects.DataObject).GetDataReference(); }
        }

        public DataReference RowEntity { get; private set; }

        public int SheetRowIndex { get; private set; }

        public IDesignSet DesignSet { get; private set; }

        public IVariableInfo Variable { get; private set; }
        #endregion
    }
    #endregion
}
