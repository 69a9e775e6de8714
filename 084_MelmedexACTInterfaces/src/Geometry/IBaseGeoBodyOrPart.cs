namespace Melmedex.ACT.Interfaces.Geometry
{
    /// <summary>
    /// Common base of a geometry body and a geometry part.
    /// </summary>
    public interface IBaseGeoBodyOrPart
    {
    }
}
