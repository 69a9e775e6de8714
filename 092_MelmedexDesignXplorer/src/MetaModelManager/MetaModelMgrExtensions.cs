using Melmedex.DesignXplorer.Utils;

namespace Melmedex.DesignXplorer.MetaModelManager
{
    /// <summary>The manager's indexed property MetaModel[index or id], as 017 reads it: its get_MetaModel.</summary>
    public static class MetaModelMgrExtensions
    {
        extension(IDXMetaModelMgr manager)
        {
            public DXIndexer<IDXMetaModel> MetaModel
            {
                get { return new DXIndexer<IDXMetaModel>(index => manager.get_MetaModel(index[0]), (index, value) => { throw new System.NotSupportedException("MetaModel[...] is read-only."); }); }
            }
        }
    }
}
