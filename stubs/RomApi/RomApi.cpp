// Stand-in of the native ROM library RomApi.dll, which can't be had. Built as libRomApi.so by
// RomApiNative.csproj. It answers the calls of 019's Wrapper and of 062's Internal.Wrapper from a
// ROM folder in its plainest form (see ReadProject) and from in-memory snapshot objects. Each
// entry returns a pointer to an exception object, null on success.
#include <cmath>
#include <cstdint>
#include <fstream>
#include <locale>
#include <map>
#include <sstream>
#include <string>
#include <vector>

#define API extern "C" __attribute__((visibility("default")))

namespace {

struct Exc { std::string message; };
struct RomObj { virtual ~RomObj() {} };
typedef Exc* Ret;

Ret Fail(const std::string& message) { return new Exc{message}; }

template <class F> Ret Guard(F f)
{
    try { return f(); }
    catch (const std::exception& e) { return Fail(e.what()); }
}

std::wstring Widen(const std::string& s)
{
    // UTF-8 to wide (UTF-32 on Unix), as the caller reads captions 4 bytes a character.
    std::wstring out;
    for (size_t i = 0; i < s.size();)
    {
        unsigned char c = s[i];
        int n = c < 0x80 ? 0 : c < 0xE0 ? 1 : c < 0xF0 ? 2 : 3;
        wchar_t w = n == 0 ? c : c & (0x3F >> n);
        for (int k = 1; k <= n && i + k < s.size(); k++) w = (w << 6) | (s[i + k] & 0x3F);
        out += w;
        i += n + 1;
    }
    return out;
}

std::vector<std::string> SplitTabs(const std::string& line)
{
    std::vector<std::string> cells;
    std::string cell;
    std::istringstream in(line);
    while (std::getline(in, cell, '\t')) cells.push_back(cell);
    return cells;
}

double ToDouble(const std::string& s)
{
    std::istringstream in(s);
    in.imbue(std::locale::classic());
    double d;
    if (!(in >> d)) throw std::runtime_error("Not a number: " + s);
    return d;
}

std::string ToText(double d)
{
    std::ostringstream out;
    out.imbue(std::locale::classic());
    out.precision(17);
    out << d;
    return out.str();
}

std::vector<std::string> ReadLines(const std::string& path)
{
    std::ifstream in(path);
    if (!in) throw std::runtime_error("Cannot read " + path);
    std::vector<std::string> lines;
    std::string line;
    while (std::getline(in, line))
    {
        if (!line.empty() && line.back() == '\r') line.pop_back();
        if (!line.empty()) lines.push_back(line);
    }
    return lines;
}

// ---------------------------------------------------------------------------------------------
// Evaluation API (019)

struct Parameter { std::string id, quantity, unit; std::wstring caption; double min, max; };

struct Field
{
    std::string id, quantity, unit, romFilePath;
    std::wstring caption;
    std::vector<std::wstring> componentCaptions;
    int meshSupportSize;
    std::vector<std::vector<double>> points, values; // a snapshot: parameter point, values (component-major)
};

struct Project
{
    std::vector<Parameter> parameters;
    std::vector<Field> fields;
};

struct ParameterValues { Project* project; std::map<std::string, double> values; };
struct Result { std::vector<double> values; };

// A ROM folder holds parameters.txt (id, caption, quantity, unit, min, max), fields.txt (id,
// caption, quantity, unit, mesh support size, snapshot file, one caption a component), all
// tab-separated, and a snapshot file a field: one snapshot a line, the parameter values in the
// order of parameters.txt, then the field's values, component after component.
void ReadProject(Project& project, const std::string& folder)
{
    for (const auto& line : ReadLines(folder + "/parameters.txt"))
    {
        auto c = SplitTabs(line);
        if (c.size() != 6) throw std::runtime_error("Bad parameter line: " + line);
        project.parameters.push_back({c[0], c[2], c[3], Widen(c[1]), ToDouble(c[4]), ToDouble(c[5])});
    }
    for (const auto& line : ReadLines(folder + "/fields.txt"))
    {
        auto c = SplitTabs(line);
        if (c.size() < 7) throw std::runtime_error("Bad field line: " + line);
        Field field;
        field.id = c[0];
        field.caption = Widen(c[1]);
        field.quantity = c[2];
        field.unit = c[3];
        field.meshSupportSize = (int)ToDouble(c[4]);
        field.romFilePath = folder + "/" + c[5];
        for (size_t i = 6; i < c.size(); i++) field.componentCaptions.push_back(Widen(c[i]));
        size_t count = project.parameters.size() + field.componentCaptions.size() * field.meshSupportSize;
        for (const auto& snapshot : ReadLines(field.romFilePath))
        {
            std::istringstream in(snapshot);
            std::vector<double> numbers;
            std::string word;
            while (in >> word) numbers.push_back(ToDouble(word));
            if (numbers.size() != count) throw std::runtime_error("Bad snapshot in " + field.romFilePath);
            field.points.emplace_back(numbers.begin(), numbers.begin() + project.parameters.size());
            field.values.emplace_back(numbers.begin() + project.parameters.size(), numbers.end());
        }
        if (field.points.empty()) throw std::runtime_error("No snapshot in " + field.romFilePath);
        project.fields.push_back(field);
    }
}

// Interpolates between the snapshots by inverse squared distance in the parameter space, each
// parameter scaled to its range; a point on a snapshot gives that snapshot.
std::vector<double> Interpolate(const Field& field, const ParameterValues& values)
{
    const auto& parameters = values.project->parameters;
    std::vector<double> out(field.values[0].size(), 0.0);
    double total = 0;
    for (size_t s = 0; s < field.points.size(); s++)
    {
        double d2 = 0;
        for (size_t p = 0; p < parameters.size(); p++)
        {
            double range = parameters[p].max > parameters[p].min ? parameters[p].max - parameters[p].min : 1;
            double d = (values.values.at(parameters[p].id) - field.points[s][p]) / range;
            d2 += d * d;
        }
        if (d2 < 1e-24) return field.values[s];
        for (size_t i = 0; i < out.size(); i++) out[i] += field.values[s][i] / d2;
        total += 1 / d2;
    }
    for (auto& v : out) v /= total;
    return out;
}

Field* FindField(Project* project, const std::string& id)
{
    for (auto& f : project->fields) if (f.id == id) return &f;
    throw std::runtime_error("Unknown field: " + id);
}

Parameter* FindParameter(Project* project, const std::string& id)
{
    for (auto& p : project->parameters) if (p.id == id) return &p;
    throw std::runtime_error("Unknown parameter: " + id);
}

// ---------------------------------------------------------------------------------------------
// Snapshot API (062)

struct Point : RomObj { std::map<std::string, double> values; };
struct CacheEntry : RomObj { Point input, output; std::string snapshotFile; };
struct SnapshotCache : RomObj
{
    std::vector<CacheEntry*> entries;
    void Clear() { for (auto e : entries) delete e; entries.clear(); }
    ~SnapshotCache() { Clear(); }
};
struct ComponentData : RomObj
{
    std::string componentId, supportId;
    uint32_t expected;
    std::vector<std::pair<uint32_t, double>> values;
};
struct Results : RomObj
{
    std::vector<ComponentData*> components;
    void Clear() { for (auto c : components) delete c; components.clear(); }
    ~Results() { Clear(); }
};

void WritePoint(std::ofstream& out, const char* tag, const Point& point)
{
    for (const auto& v : point.values) out << tag << '\t' << v.first << '\t' << ToText(v.second) << '\n';
}

ComponentData* AddComponent(Results* results, const std::string& componentId, const std::string& supportId, uint32_t expected)
{
    for (auto c : results->components)
        if (c->componentId == componentId) throw std::runtime_error("Component data already added: " + componentId);
    auto data = new ComponentData();
    data->componentId = componentId;
    data->supportId = supportId;
    data->expected = expected;
    results->components.push_back(data);
    return data;
}

} // namespace

// ---------------------------------------------------------------------------------------------
// Exports: exceptions and objects

API void GetExceptionDescription(Exc* e, const char** description) { *description = e->message.c_str(); }
API void DeleteException(Exc* e) { delete e; }
API Ret RomObjectDelete(RomObj* o) { delete o; return nullptr; }

// Exports of the evaluation API (019)

API Ret CreateNewProject(Project** p) { *p = new Project(); return nullptr; }
API Ret DeleteProject(Project* p) { delete p; return nullptr; }
API Ret InitProject(Project* p, const char* folder)
{
    return Guard([&] { *p = Project(); ReadProject(*p, folder); return (Ret)nullptr; });
}
API Ret GetProjectFieldsCount(Project* p, int* n) { *n = (int)p->fields.size(); return nullptr; }
API Ret GetProjectFieldId(Project* p, int i, const char** id)
{
    return Guard([&] { *id = p->fields.at(i).id.c_str(); return (Ret)nullptr; });
}
API Ret GetProjectField(Project* p, const char* id, Field** f)
{
    return Guard([&] { *f = FindField(p, id); return (Ret)nullptr; });
}
API Ret GetProjectParametersCount(Project* p, int* n) { *n = (int)p->parameters.size(); return nullptr; }
API Ret GetProjectParameterId(Project* p, int i, const char** id)
{
    return Guard([&] { *id = p->parameters.at(i).id.c_str(); return (Ret)nullptr; });
}
API Ret GetProjectParameter(Project* p, const char* id, Parameter** param)
{
    return Guard([&] { *param = FindParameter(p, id); return (Ret)nullptr; });
}

API Ret GetFieldCaption(Field* f, const wchar_t** s) { *s = f->caption.c_str(); return nullptr; }
API Ret GetFieldComponentCaption(Field* f, int i, const wchar_t** s)
{
    return Guard([&] { *s = f->componentCaptions.at(i).c_str(); return (Ret)nullptr; });
}
API Ret GetFieldDim(Field* f, int* dim) { *dim = (int)f->componentCaptions.size(); return nullptr; }
API Ret GetFieldId(Field* f, const char** s) { *s = f->id.c_str(); return nullptr; }
API Ret GetFieldMeshSupportSize(Field* f, int* n) { *n = f->meshSupportSize; return nullptr; }
API Ret GetFieldQuantity(Field* f, const char** s) { *s = f->quantity.c_str(); return nullptr; }
API Ret GetFieldRomFilePath(Field* f, const char** s) { *s = f->romFilePath.c_str(); return nullptr; }
API Ret GetFieldUnit(Field* f, const char** s) { *s = f->unit.c_str(); return nullptr; }
API Ret IsVectorField(Field* f, int32_t* isVector) { *isVector = f->componentCaptions.size() > 1; return nullptr; }

API Ret GetFieldValuesAsResult(Field* f, ParameterValues* v, Result** r)
{
    return Guard([&] { *r = new Result{Interpolate(*f, *v)}; return (Ret)nullptr; });
}
API Ret GetFieldComponentValuesAsResult(Field* f, ParameterValues* v, int comp, Result** r)
{
    return Guard([&] {
        if (comp < 0 || comp >= (int)f->componentCaptions.size()) throw std::runtime_error("Component out of range");
        auto all = Interpolate(*f, *v);
        auto begin = all.begin() + (size_t)comp * f->meshSupportSize;
        *r = new Result{std::vector<double>(begin, begin + f->meshSupportSize)};
        return (Ret)nullptr;
    });
}
API Ret GetFieldMagnitudeAsResult(Field* f, ParameterValues* v, Result** r)
{
    return Guard([&] {
        auto all = Interpolate(*f, *v);
        std::vector<double> magnitude(f->meshSupportSize, 0.0);
        for (size_t i = 0; i < all.size(); i++) magnitude[i % f->meshSupportSize] += all[i] * all[i];
        for (auto& m : magnitude) m = std::sqrt(m);
        *r = new Result{magnitude};
        return (Ret)nullptr;
    });
}

API Ret GetParameterCaption(Parameter* p, const wchar_t** s) { *s = p->caption.c_str(); return nullptr; }
API Ret GetParameterId(Parameter* p, const char** s) { *s = p->id.c_str(); return nullptr; }
API Ret GetParameterMaxValue(Parameter* p, double* d) { *d = p->max; return nullptr; }
API Ret GetParameterMinValue(Parameter* p, double* d) { *d = p->min; return nullptr; }
API Ret GetParameterQuantity(Parameter* p, const char** s) { *s = p->quantity.c_str(); return nullptr; }
API Ret GetParameterUnit(Parameter* p, const char** s) { *s = p->unit.c_str(); return nullptr; }

// New parameter values start at each parameter's minimum.
API Ret CreateNewParameterValues(Project* p, ParameterValues** v)
{
    *v = new ParameterValues{p, {}};
    for (const auto& param : p->parameters) (*v)->values[param.id] = param.min;
    return nullptr;
}
API Ret CreateNewParameterValuesCopy(ParameterValues* v, ParameterValues** copy) { *copy = new ParameterValues(*v); return nullptr; }
API Ret GetParameterValue(ParameterValues* v, const char* id, double* d)
{
    auto it = v->values.find(id);
    if (it == v->values.end()) return Fail(std::string("Unknown parameter: ") + id);
    *d = it->second;
    return nullptr;
}
API Ret SetParameterValue(ParameterValues* v, const char* id, double d)
{
    auto it = v->values.find(id);
    if (it == v->values.end()) return Fail(std::string("Unknown parameter: ") + id);
    it->second = d;
    return nullptr;
}
API Ret DeleteParameterValues(ParameterValues* v) { delete v; return nullptr; }

API Ret GetResultSize(Result* r, int* n) { *n = (int)r->values.size(); return nullptr; }
API Ret GetResultValue(Result* r, double** values) { *values = r->values.data(); return nullptr; }
API Ret UnlockResult(Result* r) { delete r; return nullptr; }

// Exports of the snapshot API (062)

API Ret RomUserPointCreate(Point** p) { *p = new Point(); return nullptr; }
API Ret RomPointClear(Point* p) { p->values.clear(); return nullptr; }
API Ret RomPointCopyTo(Point* p, Point* other) { other->values = p->values; return nullptr; }
API Ret RomPointEquals(Point* p, Point* other, int32_t* equal) { *equal = p->values == other->values; return nullptr; }
API Ret RomPointGetValue(Point* p, const char* id, double* d)
{
    auto it = p->values.find(id);
    if (it == p->values.end()) return Fail(std::string("The point has no value for ") + id);
    *d = it->second;
    return nullptr;
}
API Ret RomPointHasValue(Point* p, const char* id, int32_t* has) { *has = p->values.count(id) > 0; return nullptr; }
API Ret RomPointSetValue(Point* p, const char* id, double d) { p->values[id] = d; return nullptr; }
API int32_t RomPointTryGetValue(Point* p, const char* id, double* d)
{
    auto it = p->values.find(id);
    if (it == p->values.end()) return 0;
    *d = it->second;
    return 1;
}

API Ret RomSnapshotCacheCreate(SnapshotCache** c) { *c = new SnapshotCache(); return nullptr; }
API Ret RomSnapshotCachePush(SnapshotCache* c, Point* input, Point* output, const char* file)
{
    auto e = new CacheEntry();
    e->input.values = input->values;
    e->output.values = output->values;
    e->snapshotFile = file;
    c->entries.push_back(e);
    return nullptr;
}
API Ret RomSnapshotCacheGetCount(SnapshotCache* c, uint32_t* n) { *n = (uint32_t)c->entries.size(); return nullptr; }
API Ret RomSnapshotCacheGetEntry(SnapshotCache* c, uint32_t i, CacheEntry** e)
{
    return Guard([&] { *e = c->entries.at(i); return (Ret)nullptr; });
}
// A cache file: "entry", then "in" and "out" lines a parameter value, tab-separated.
API Ret RomSnapshotCacheSave(SnapshotCache* c, const char* file)
{
    std::ofstream out(file);
    if (!out) return Fail(std::string("Cannot write ") + file);
    for (auto e : c->entries)
    {
        out << "entry\t" << e->snapshotFile << '\n';
        WritePoint(out, "in", e->input);
        WritePoint(out, "out", e->output);
    }
    return nullptr;
}
API Ret RomSnapshotCacheResume(SnapshotCache* c, const char* file)
{
    return Guard([&] {
        c->Clear();
        for (const auto& line : ReadLines(file))
        {
            auto cells = SplitTabs(line);
            if (cells.size() == 2 && cells[0] == "entry")
            {
                c->entries.push_back(new CacheEntry());
                c->entries.back()->snapshotFile = cells[1];
            }
            else if (cells.size() == 3 && !c->entries.empty() && (cells[0] == "in" || cells[0] == "out"))
                (cells[0] == "in" ? c->entries.back()->input : c->entries.back()->output).values[cells[1]] = ToDouble(cells[2]);
            else
                throw std::runtime_error("Bad cache line: " + line);
        }
        return (Ret)nullptr;
    });
}
API Ret RomSnapshotCacheEntryGetInputPoint(CacheEntry* e, Point** p) { *p = &e->input; return nullptr; }
API Ret RomSnapshotCacheEntryGetOutputPoint(CacheEntry* e, Point** p) { *p = &e->output; return nullptr; }
API const char* RomSnasphotCacheEntryGetSnapshotFile(CacheEntry* e) { return e->snapshotFile.c_str(); }

API Ret RomResultsCreate(Results** r) { *r = new Results(); return nullptr; }
API Ret RomResultsAddComponentData(Results* r, const char* componentId, const char* supportId, uint32_t expected, ComponentData** d)
{
    return Guard([&] { *d = AddComponent(r, componentId, supportId, expected); return (Ret)nullptr; });
}
API Ret RomResultsGetComponentData(Results* r, const char* componentId, ComponentData** d)
{
    for (auto c : r->components)
        if (c->componentId == componentId) { *d = c; return nullptr; }
    return Fail(std::string("No component data for ") + componentId);
}
// A results file: a "component" line (id, support id, expected count) and then one line an
// entity value (entity id, value), tab-separated.
API Ret RomResultsSave(Results* r, const char* file)
{
    std::ofstream out(file);
    if (!out) return Fail(std::string("Cannot write ") + file);
    for (auto c : r->components)
    {
        out << "component\t" << c->componentId << '\t' << c->supportId << '\t' << c->expected << '\n';
        for (const auto& v : c->values) out << v.first << '\t' << ToText(v.second) << '\n';
    }
    return nullptr;
}
API Ret RomResultsResume(Results* r, const char* file)
{
    return Guard([&] {
        r->Clear();
        for (const auto& line : ReadLines(file))
        {
            auto cells = SplitTabs(line);
            if (cells.size() == 4 && cells[0] == "component")
                AddComponent(r, cells[1], cells[2], (uint32_t)ToDouble(cells[3]));
            else if (cells.size() == 2 && !r->components.empty())
                r->components.back()->values.emplace_back((uint32_t)ToDouble(cells[0]), ToDouble(cells[1]));
            else
                throw std::runtime_error("Bad results line: " + line);
        }
        return (Ret)nullptr;
    });
}

API const char* RomSnapshotComponentDataGetComponentId(ComponentData* d) { return d->componentId.c_str(); }
API const char* RomSnapshotComponentDataGetSupportId(ComponentData* d) { return d->supportId.c_str(); }
API Ret RomSnapshotComponentDataGetExpectedEntityValueCount(ComponentData* d, uint32_t* n) { *n = d->expected; return nullptr; }
API Ret RomSnapshotComponentDataGetAssignedEntityValueCount(ComponentData* d, uint32_t* n) { *n = (uint32_t)d->values.size(); return nullptr; }
API Ret RomSnapshotComponentDataAddValue(ComponentData* d, uint32_t entityId, double value)
{
    if (d->values.size() >= d->expected) return Fail("All expected entity values of " + d->componentId + " are assigned");
    d->values.emplace_back(entityId, value);
    return nullptr;
}
API Ret RomSnapshotComponentDataGetValue(ComponentData* d, uint32_t index, uint32_t* entityId, double* value)
{
    if (index >= d->values.size()) return Fail("Entity index out of range");
    *entityId = d->values[index].first;
    *value = d->values[index].second;
    return nullptr;
}
