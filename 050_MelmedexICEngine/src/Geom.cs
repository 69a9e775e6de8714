namespace Melmedex.ICEngine
{
    /// <summary>The Geometry cell's import properties that the ICE add-in keeps switched on (see
    /// Addin.ResetICEngineGeometryProperties and geomRef_EntityModified).</summary>
    public static class Geom
    {
        public const string GeometryImportCadAttributes = "GeometryImportCadAttributes";
        public const string GeometryImportCadAttributesFilter = "GeometryImportCadAttributesFilter";
        public const string GeometryImportCoordinateSystems = "GeometryImportCoordinateSystems";
    }
}
