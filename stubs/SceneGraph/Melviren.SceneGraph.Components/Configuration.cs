// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
namespace Melviren.SceneGraph.Components
{
    /// <summary>Where the engine finds its fonts, textures and settings, and its temporary folder.</summary>
    public interface IConfiguration
    {
        string FontPath();
        string ImagePath();
        string RootPath();
        string TempDirPath();
        string DebugControlFile();
        bool UseSoftwareGL();
        string SchemaFilePath();
    }

    /// <summary>Told of the engine's errors.</summary>
    public interface IErrorHandler
    {
        void Error(string p_message, string p_details);
        void FatalError(string p_message, string p_details);
        void Information(string p_message, string p_details);
        void Warning(string p_message, string p_details);
    }

    public enum EntityType { Part, Body, Face, Edge, Vertex, Element, Node }
    public enum PolygonMode { Fill, Wireframe, FillEdges, Edge = Wireframe, Both = FillEdges }
    public enum PolygonType { Tri3, Tri6, Quad4, Quad8 }
    public enum SymbolShape { SymbolShapeSphere, SymbolShapeCube, SymbolShapeCone, SymbolShapeCylinder, SymbolShapeArrow, SymbolShapeCustom }
    public partial class ColorMap { public bool Gradient { get; set; } }
}
