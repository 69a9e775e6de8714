using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.GUI
{
    // Represents a generic model for DX's tabular data
    public interface IDXTableModel
    {
        /// <summary>
        /// The model whose data the table shows.
        /// </summary>
        DataReference MetaModel { get; set; }

        void RefreshData();
    }
}
