// Stand-in of the native graphics library Melmedex.ACT.GraphicsLibrary.dll of the scene-graph
// renderer (086), which can't be had. Built as libMelmedex.ACT.GraphicsLibrary.so by
// GraphicsLibraryNative.csproj. It draws nothing: it keeps what the builders are given, hands the
// finished surface plots, model definitions and their manifests over as engine nodes (INode of the
// scene-graph stand-in: a COM interface whose Save gives a node's description, see
// stubs/SceneGraph/Melviren.SceneGraph.Nodes/Node.Description.cs), and writes and reads a node's
// description to and from a file.
#include <cstdint>
#include <cstdio>
#include <cstdlib>
#include <cstring>
#include <fstream>
#include <sstream>
#include <string>
#include <vector>

#define API extern "C" __attribute__((visibility("default")))

typedef int32_t HRESULT;

// The engine node interface as the runtime hands it over: IUnknown, then Id, Save and Load.
struct INode;
struct INodeVtbl
{
    HRESULT (*QueryInterface)(INode* self, const void* iid, void** out);
    uint32_t (*AddRef)(INode* self);
    uint32_t (*Release)(INode* self);
    HRESULT (*Id)(INode* self, int64_t* id);
    HRESULT (*Save)(INode* self, char** text);
    HRESULT (*Load)(INode* self, const char* text);
};
struct INode { INodeVtbl* vtbl; };

// A node this library made: its description.
struct NativeNode
{
    INode base;
    uint32_t references;
    std::string description;
};

static HRESULT NodeQueryInterface(INode* self, const void*, void** out)
{
    *out = self;
    self->vtbl->AddRef(self);
    return 0;
}

static uint32_t NodeAddRef(INode* self) { return ++reinterpret_cast<NativeNode*>(self)->references; }

static uint32_t NodeRelease(INode* self)
{
    NativeNode* node = reinterpret_cast<NativeNode*>(self);
    uint32_t left = --node->references;
    if (left == 0)
        delete node;
    return left;
}

static HRESULT NodeId(INode*, int64_t* id) { *id = 0; return 0; }

static HRESULT NodeSave(INode* self, char** text)
{
    *text = strdup(reinterpret_cast<NativeNode*>(self)->description.c_str());
    return 0;
}

static HRESULT NodeLoad(INode* self, const char* text)
{
    reinterpret_cast<NativeNode*>(self)->description = text;
    return 0;
}

static INodeVtbl nodeVtbl = { NodeQueryInterface, NodeAddRef, NodeRelease, NodeId, NodeSave, NodeLoad };

static INode* MakeNode(const std::string& description)
{
    NativeNode* node = new NativeNode();
    node->base.vtbl = &nodeVtbl;
    node->references = 1;
    node->description = description;
    return &node->base;
}

static std::string Escape(const std::string& text)
{
    std::string escaped;
    for (char c : text)
    {
        switch (c)
        {
            case '<': escaped += "&lt;"; break;
            case '>': escaped += "&gt;"; break;
            case '&': escaped += "&amp;"; break;
            case '"': escaped += "&quot;"; break;
            default: escaped += c;
        }
    }
    return escaped;
}

// The description of a node: its type and properties, as the scene-graph stand-in reads it.
class Description
{
public:
    explicit Description(const char* type) { text << "<Node type=\"" << type << "\">"; }

    void Text(const char* name, const std::string& value)
    {
        text << "<Property name=\"" << name << "\">" << Escape(value) << "</Property>";
    }

    template <typename T> void Numbers(const char* name, const std::vector<T>& values)
    {
        text << "<Property name=\"" << name << "\">";
        text.precision(17);
        for (size_t i = 0; i < values.size(); i++)
            text << (i ? " " : "") << values[i];
        text << "</Property>";
    }

    void Number(const char* name, long value) { text << "<Property name=\"" << name << "\">" << value << "</Property>"; }

    std::string End() { return text.str() + "</Node>"; }

private:
    std::ostringstream text;
};

static std::string Manifest(const std::string& quantity, const std::string& unit)
{
    Description manifest("Melviren.SceneGraph.Nodes.Manifest");
    manifest.Text("Quantity", quantity);
    manifest.Text("Unit", unit);
    return manifest.End();
}

template <typename T> static std::vector<T> Copy(const T* values, int32_t count)
{
    return values ? std::vector<T>(values, values + count) : std::vector<T>();
}

// ---- Writing and reading a node ----

API void WriteToFile(const char* file, INode* node)
{
    char* text = nullptr;
    if (node->vtbl->Save(node, &text) != 0 || text == nullptr)
        return;
    std::ofstream(file) << text;
    free(text);
}

API void ReadFromFile(const char* file, INode* node)
{
    std::ifstream in(file);
    if (!in)
        return;
    std::stringstream text;
    text << in.rdbuf();
    node->vtbl->Load(node, text.str().c_str());
}

// ---- Surface plots ----

struct SurfacePlotBuilder
{
    std::string quantity, unit;
    std::vector<double> coordinates, normals, displacements;
    std::vector<int32_t> indices;
    std::vector<double> front, back;
    std::string resultQuantity, resultUnit;
};

API void CreateCppSurfacePlotBuilder(const char* quantityName, const char* unitName, SurfacePlotBuilder** builder)
{
    *builder = new SurfacePlotBuilder();
    (*builder)->quantity = quantityName ? quantityName : "";
    (*builder)->unit = unitName ? unitName : "";
}

API void AddAttributesToSurfacePlot(SurfacePlotBuilder* builder, int32_t vertexCoordinateCount, const double* vertexCoordinates,
                                    int32_t polygonIndexCount, const int32_t* polygonIndices, const double* normalCoordinates,
                                    const double* vectorDisplacements)
{
    // Normals and displacements, when given, have three values a vertex as the coordinates do.
    builder->coordinates = Copy(vertexCoordinates, vertexCoordinateCount);
    builder->indices = Copy(polygonIndices, polygonIndexCount);
    builder->normals = Copy(normalCoordinates, vertexCoordinateCount);
    builder->displacements = Copy(vectorDisplacements, vertexCoordinateCount);
}

API void AddResultAttributesToSurfacePlot(SurfacePlotBuilder* builder, int32_t isBack, int32_t resultCount, const double* results,
                                          const char* quantityName, const char* unitName)
{
    (isBack ? builder->back : builder->front) = Copy(results, resultCount);
    builder->resultQuantity = quantityName ? quantityName : "";
    builder->resultUnit = unitName ? unitName : "";
}

API void FinalizeSurfacePlot(SurfacePlotBuilder* builder, INode** surfacePlotNode, INode** manifest)
{
    Description plot("Melviren.SceneGraph.Nodes.SurfacePlot");
    plot.Numbers("VertexCoordinates", builder->coordinates);
    plot.Numbers("PolygonIndices", builder->indices);
    if (!builder->normals.empty())
        plot.Numbers("NormalCoordinates", builder->normals);
    if (!builder->displacements.empty())
        plot.Numbers("VectorDisplacements", builder->displacements);
    plot.Numbers("FrontResults", builder->front);
    plot.Numbers("BackResults", builder->back);
    plot.Text("ResultQuantity", builder->resultQuantity);
    plot.Text("ResultUnit", builder->resultUnit);
    *surfacePlotNode = MakeNode(plot.End());
    *manifest = MakeNode(Manifest(builder->quantity, builder->unit));
    delete builder;
}

// ---- Shared-topology model definitions ----

struct ModelDefinition
{
    std::string quantity, unit;
    std::vector<int32_t> parts, bodies, faces, edges;
    long vertices = 0;
};

API void CreateModelDefinition(const char* quantityName, const char* unitName, ModelDefinition** definition)
{
    *definition = new ModelDefinition();
    (*definition)->quantity = quantityName ? quantityName : "";
    (*definition)->unit = unitName ? unitName : "";
}

API void AddPartToDefinition(ModelDefinition* definition, int32_t id) { definition->parts.push_back(id); }

API void AddBodyToDefinition(ModelDefinition* definition, int32_t id, int32_t) { definition->bodies.push_back(id); }

API void AddFaceToDefinition(ModelDefinition* definition, int32_t id, int32_t, int32_t vertexCoordinateCount, const double*,
                             const double*, int32_t, const int32_t*, int32_t)
{
    definition->faces.push_back(id);
    definition->vertices += vertexCoordinateCount / 3;
}

API void AddEdgeToDefinition(ModelDefinition* definition, int32_t id, int32_t, int32_t vertexCoordinateCount, const double*,
                             int32_t, const int32_t*)
{
    definition->edges.push_back(id);
    definition->vertices += vertexCoordinateCount / 3;
}

API void AddVertexGroupToDefinition(ModelDefinition* definition, const int32_t*, int32_t, int32_t vertexCoordinateCount, const double*)
{
    definition->vertices += vertexCoordinateCount / 3;
}

API void FinalizeModelDefinition(ModelDefinition* definition, INode** mainDefinition, INode** manifest)
{
    Description model("Melviren.SceneGraph.Nodes.SharedTopology.Definition");
    model.Numbers("PartIds", definition->parts);
    model.Numbers("BodyIds", definition->bodies);
    model.Numbers("FaceIds", definition->faces);
    model.Numbers("EdgeIds", definition->edges);
    model.Number("VertexCount", definition->vertices);
    *mainDefinition = MakeNode(model.End());
    *manifest = MakeNode(Manifest(definition->quantity, definition->unit));
    delete definition;
}
