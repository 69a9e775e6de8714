// Stand-in of the CAD-integration COM interop assemblies (outside code, see README), written from their callers.
using Melmedex.Common.Interop.MelvirenCoreObjects;

namespace Melmedex.Common.Interop.DSPartMgr
{
    /// <summary>The CAD plug-in manager: the CAD systems installed and their live sessions. Served by the CAD
    /// integration's COM server, which this machine lacks (the add-in asks for it only on Windows).</summary>
    public interface IPmPlugInMgr
    {
        void RefreshData(uint sortOrder);
        IMelvirenBSTRColl get_Names2(ePlugInFilter filter, ePlugInOptions options);
        string get_ActiveDocument(string cadName);
        void get_ActiveCADInfo(uint option, ref IMelvirenBSTRColl cadNames, ref IMelvirenUINTColl isBusy);
    }

    /// <summary>The plug-in manager's COM class, created through MiniCom.</summary>
    public class DSPlugInMgr
    {
    }

    public enum SetSortOrderEnum
    {
        eSetSortOrder_None,
        eSetSortOrder_PlugInName
    }

    public enum ePlugInFilter
    {
        ePlugInFilter_None,
        ePlugInFilter_CadFilesWithGivenExt
    }

    public enum ePlugInOptions
    {
        ePlugInOption_None
    }
}
