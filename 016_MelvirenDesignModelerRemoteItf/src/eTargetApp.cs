/*
 * Enum of target applications, numbered 0 to 2 in declared order.
 */
namespace Melviren.DesignModeler.RemoteItf
{
    public enum eTargetApp
    {
        kTargetApp_PartMgr  = 0,
        kTargetApp_DesignModeler = 1,
        kTargetApp_FluentMeshing = 2
    }
}
