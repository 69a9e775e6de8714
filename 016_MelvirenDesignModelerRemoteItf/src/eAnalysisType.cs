/*
 * Enum selecting 3D analysis as 0 or 2D analysis as 1.
 */
namespace Melviren.DesignModeler.RemoteItf
{
    public enum eAnalysisType
    {
        kAnalysisType_3D            = 0,
        kAnalysisType_2D            = 1    
    }
}
