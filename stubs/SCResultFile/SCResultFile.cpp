// Stand-in of the native coupling result-file reader SCResultFile.dll, which can't be had. Built as
// libSCResultFile.so by SCResultFileNative.csproj; it answers the calls of 061's SCResultFile from a
// result file in a plain text form (see Read). Strings come in as UTF-8 (plain string) or as BSTR
// (UTF-16); name lists go out ';'-separated, in chunks of maxChars characters from an offset.
#include <cstdint>
#include <fstream>
#include <locale>
#include <map>
#include <mutex>
#include <sstream>
#include <string>
#include <vector>

#define API extern "C" __attribute__((visibility("default")))

namespace {

// A level (coupling step, iteration, ...): its parent level, the names of its level data and its
// entries, each with the index of its parent entry and its level data values.
struct Level
{
    std::string parent = "NULL";
    std::vector<std::string> dataNames;
    std::vector<long> parentEntry;
    std::vector<std::vector<double>> data;
};

// A chartable quantity, recorded at one level: entry index -> value.
struct Chartable { std::string level; std::map<long, double> values; };

struct ResultFile
{
    std::string path;
    int mode = -1;
    size_t records = 0;
    std::vector<std::string> levelOrder, chartOrder;
    std::map<std::string, Level> levels;
    std::map<std::string, Chartable> charts;
    std::vector<std::string> deleted;
    // The selection of the last SetChartInfo / SetChartInfoForRefinement.
    std::vector<uint32_t> selIndices;
    std::vector<double> selValues;
};

std::mutex guard;
std::map<int, ResultFile> files;
int nextId = 0;
std::string lastError;

struct Error : std::runtime_error { using std::runtime_error::runtime_error; };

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
    if (!(in >> d)) throw Error("Not a number: " + s);
    return d;
}

// The result file, one record a line, fields separated by tabs:
//   mode  static|transient   (the run's analysis; either file is read whole, so its post-processing mode is 2,
//                             static: 061 reads mode 1 as a file in its check-in/check-out window)
//   level <name> <parent level or NULL> <level data name>...
//   chart <chartable data name> <level it is recorded at>
//   entry <level> <index of the parent level's entry, -1 at the root> <level data value>...
//   value <chartable data name> <value>       (for the last entry of the chartable's level)
void Read(ResultFile& f)
{
    std::ifstream in(f.path);
    if (!in) throw Error("Cannot open result file " + f.path);
    ResultFile r;
    r.path = f.path;
    std::string line;
    while (std::getline(in, line))
    {
        if (!line.empty() && line.back() == '\r') line.pop_back();
        if (line.empty() || line[0] == '#') continue;
        auto c = SplitTabs(line);
        r.records++;
        if (c[0] == "mode" && c.size() == 2)
            r.mode = c[1] == "transient" || c[1] == "static" ? 2 : -1;
        else if (c[0] == "level" && c.size() >= 3)
        {
            Level& l = r.levels[c[1]];
            l.parent = c[2];
            l.dataNames.assign(c.begin() + 3, c.end());
            r.levelOrder.push_back(c[1]);
        }
        else if (c[0] == "chart" && c.size() == 3)
        {
            if (!r.levels.count(c[2])) throw Error("Unknown level " + c[2] + " in " + line);
            r.charts[c[1]].level = c[2];
            r.chartOrder.push_back(c[1]);
        }
        else if (c[0] == "entry" && c.size() >= 3 && r.levels.count(c[1]))
        {
            Level& l = r.levels[c[1]];
            l.parentEntry.push_back((long)ToDouble(c[2]));
            std::vector<double> values;
            for (size_t i = 3; i < c.size(); i++) values.push_back(ToDouble(c[i]));
            values.resize(l.dataNames.size());
            l.data.push_back(values);
        }
        else if (c[0] == "value" && c.size() == 3 && r.charts.count(c[1]))
        {
            Chartable& chart = r.charts[c[1]];
            long entry = (long)r.levels[chart.level].data.size() - 1;
            if (entry < 0) throw Error("Value before any entry of level " + chart.level);
            chart.values[entry] = ToDouble(c[2]);
        }
        else throw Error("Bad record: " + line);
    }
    r.deleted = f.deleted;
    for (const auto& name : r.deleted) r.charts.erase(name);
    f = r;
}

ResultFile& Get(int id)
{
    auto it = files.find(id);
    if (it == files.end()) throw Error("No open result file with id " + std::to_string(id));
    return it->second;
}

Level& GetLevel(ResultFile& f, const std::string& name)
{
    auto it = f.levels.find(name);
    if (it == f.levels.end()) throw Error("No level " + name);
    return it->second;
}

Chartable& GetChart(ResultFile& f, const std::string& name)
{
    auto it = f.charts.find(name);
    if (it == f.charts.end()) throw Error("No chartable data " + name);
    return it->second;
}

// The entry of level `ancestor` that entry `entry` of `level` lies in, or -1 if `ancestor` is
// neither the level nor one of its parents.
long AncestorEntry(ResultFile& f, std::string level, long entry, const std::string& ancestor)
{
    while (level != ancestor)
    {
        Level& l = GetLevel(f, level);
        if (l.parent == "NULL" || entry < 0 || entry >= (long)l.parentEntry.size()) return -1;
        entry = l.parentEntry[entry];
        level = l.parent;
    }
    return entry;
}

// The value of a chartable at an entry of its own level or of a level above: the last value
// recorded within that entry.
bool ValueAt(ResultFile& f, Chartable& chart, const std::string& level, long entry, double& value)
{
    bool found = false;
    for (const auto& v : chart.values)
        if (AncestorEntry(f, chart.level, v.first, level) == entry) { value = v.second; found = true; }
    return found;
}

std::string Join(const std::vector<std::string>& names)
{
    std::string s;
    for (const auto& n : names) s += n + ";";
    return s;
}

std::string FromBstr(const char16_t* s)
{
    std::string out;
    for (; s && *s; s++)
    {
        char32_t c = *s;
        if (c >= 0xD800 && c < 0xDC00 && s[1]) { c = 0x10000 + ((c - 0xD800) << 10) + (s[1] - 0xDC00); s++; }
        if (c < 0x80) out += (char)c;
        else if (c < 0x800) { out += (char)(0xC0 | (c >> 6)); out += (char)(0x80 | (c & 0x3F)); }
        else if (c < 0x10000) { out += (char)(0xE0 | (c >> 12)); out += (char)(0x80 | ((c >> 6) & 0x3F)); out += (char)(0x80 | (c & 0x3F)); }
        else { out += (char)(0xF0 | (c >> 18)); out += (char)(0x80 | ((c >> 12) & 0x3F)); out += (char)(0x80 | ((c >> 6) & 0x3F)); out += (char)(0x80 | (c & 0x3F)); }
    }
    return out;
}

// Copies up to maxChars characters of text from offset; returns the next offset while more is
// left, -1 at the end.
int Chunk(const std::string& text, char* buffer, int offset, int maxChars)
{
    std::string part = offset < (int)text.size() ? text.substr(offset, maxChars) : std::string();
    part.copy(buffer, part.size());
    buffer[part.size()] = 0;
    return offset + maxChars < (int)text.size() ? offset + maxChars : -1;
}

template <class T, class F> T Call(int* iError, T failed, F f)
{
    std::lock_guard<std::mutex> lock(guard);
    try { *iError = 0; return f(); }
    catch (const std::exception& e) { lastError = e.what(); *iError = 1; return failed; }
}

} // namespace

API void OpenWrapper() { std::lock_guard<std::mutex> lock(guard); files.clear(); }
API void CloseWrapper() { std::lock_guard<std::mutex> lock(guard); files.clear(); }

API int OpenResultFile(const char* name, int* iError)
{
    return Call(iError, -1, [&] {
        ResultFile f;
        f.path = name;
        Read(f);
        files[++nextId] = f;
        return nextId;
    });
}

API void CloseResultFile(int id, int* iError)
{
    Call(iError, 0, [&] { Get(id); files.erase(id); return 0; });
}

API int Refresh(int id, int* iError)
{
    return Call(iError, 0, [&] {
        ResultFile& f = Get(id);
        size_t before = f.records;
        Read(f);
        return f.records > before ? 1 : 0;
    });
}

API int GetMode(int id, int* iError) { return Call(iError, -1, [&] { return Get(id).mode; }); }

API int GetChartableDataNames(int id, char* buffer, int offset, int maxChars, int* iError)
{
    return Call(iError, -1, [&] {
        ResultFile& f = Get(id);
        std::vector<std::string> names;
        for (const auto& n : f.chartOrder) if (f.charts.count(n)) names.push_back(n);
        return Chunk(Join(names), buffer, offset, maxChars);
    });
}

// The levels a chartable can be charted on: its own and those above it.
API int GetLevelNamesByChartableData(int id, char* buffer, int offset, int maxChars, const char* chartable, int* iError)
{
    return Call(iError, -1, [&] {
        ResultFile& f = Get(id);
        std::vector<std::string> names;
        for (std::string level = GetChart(f, chartable).level; level != "NULL"; level = GetLevel(f, level).parent)
            names.push_back(level);
        return Chunk(Join(names), buffer, offset, maxChars);
    });
}

API int GetLevelDataNamesByLevel(int id, char* buffer, int offset, int maxChars, const char* level, int* iError)
{
    return Call(iError, -1, [&] { return Chunk(Join(GetLevel(Get(id), level).dataNames), buffer, offset, maxChars); });
}

API int GetParentLevelName(int id, char* buffer, int offset, int maxChars, const char* level, int* iError)
{
    return Call(iError, -1, [&] { return Chunk(GetLevel(Get(id), level).parent, buffer, offset, maxChars); });
}

API int GetChildLevelNames(int id, char* buffer, int offset, int maxChars, const char* level, int* iError)
{
    return Call(iError, -1, [&] {
        ResultFile& f = Get(id);
        GetLevel(f, level);
        std::vector<std::string> names;
        for (const auto& n : f.levelOrder) if (f.levels[n].parent == level) names.push_back(n);
        return Chunk(Join(names), buffer, offset, maxChars);
    });
}

API uint32_t GetEndIndexByLevel(int id, const char16_t* level, int* iError)
{
    return Call(iError, 0u, [&] { return (uint32_t)GetLevel(Get(id), FromBstr(level)).data.size(); });
}

// Selects the chartable's values at the entries startIndex..endIndex of a level.
API uint32_t SetChartInfo(int id, const char16_t* chartable, const char16_t* level, uint32_t startIndex, uint32_t endIndex, int* iError)
{
    return Call(iError, 0u, [&] {
        ResultFile& f = Get(id);
        Chartable& chart = GetChart(f, FromBstr(chartable));
        std::string levelName = FromBstr(level);
        Level& l = GetLevel(f, levelName);
        if (startIndex > endIndex || endIndex >= l.data.size()) throw Error("Index out of range on level " + levelName);
        f.selIndices.clear();
        f.selValues.clear();
        for (uint32_t i = startIndex; i <= endIndex; i++)
        {
            double value;
            if (ValueAt(f, chart, levelName, i, value)) { f.selIndices.push_back(i); f.selValues.push_back(value); }
        }
        return (uint32_t)f.selValues.size();
    });
}

// Selects the chartable's values at the entries of the refinement level within one entry of the
// base level.
API uint32_t SetChartInfoForRefinement(int id, const char16_t* chartable, const char16_t* baseLevel, uint32_t baseIndex, const char16_t* refinementLevel, int* iError)
{
    return Call(iError, 0u, [&] {
        ResultFile& f = Get(id);
        Chartable& chart = GetChart(f, FromBstr(chartable));
        std::string base = FromBstr(baseLevel), refinement = FromBstr(refinementLevel);
        GetLevel(f, base);
        Level& l = GetLevel(f, refinement);
        f.selIndices.clear();
        f.selValues.clear();
        for (long i = 0; i < (long)l.data.size(); i++)
        {
            double value;
            if (AncestorEntry(f, refinement, i, base) == (long)baseIndex && ValueAt(f, chart, refinement, i, value))
            {
                f.selIndices.push_back((uint32_t)i);
                f.selValues.push_back(value);
            }
        }
        return (uint32_t)f.selValues.size();
    });
}

API uint32_t GetChartableData(int id, double* dataArray, int* iError)
{
    return Call(iError, 0u, [&] {
        ResultFile& f = Get(id);
        for (size_t i = 0; i < f.selValues.size(); i++) dataArray[i] = f.selValues[i];
        return (uint32_t)f.selValues.size();
    });
}

API uint32_t GetLevelIndices(int id, uint32_t* dataArray, int* iError)
{
    return Call(iError, 0u, [&] {
        ResultFile& f = Get(id);
        for (size_t i = 0; i < f.selIndices.size(); i++) dataArray[i] = f.selIndices[i];
        return (uint32_t)f.selIndices.size();
    });
}

API uint32_t GetLevelData(int id, const char16_t* levelData, const char16_t* level, double* dataArray, uint32_t startIndex, uint32_t endIndex, int* iError)
{
    return Call(iError, 0u, [&] {
        ResultFile& f = Get(id);
        std::string dataName = FromBstr(levelData), levelName = FromBstr(level);
        Level& l = GetLevel(f, levelName);
        size_t column = 0;
        while (column < l.dataNames.size() && l.dataNames[column] != dataName) column++;
        if (column == l.dataNames.size()) throw Error("No level data " + dataName + " on level " + levelName);
        if (startIndex > endIndex || endIndex >= l.data.size()) throw Error("Index out of range on level " + levelName);
        for (uint32_t i = startIndex; i <= endIndex; i++) dataArray[i - startIndex] = l.data[i][column];
        return endIndex - startIndex + 1;
    });
}

// The result's step: the number of entries of the root level; its time: the last "Time" value.
API int GetResultStep(int id, int* iError)
{
    return Call(iError, 0, [&] {
        ResultFile& f = Get(id);
        for (const auto& n : f.levelOrder) if (f.levels[n].parent == "NULL") return (int)f.levels[n].data.size();
        throw Error("The result file has no levels");
    });
}

API double GetResultTime(int id, int* iError)
{
    return Call(iError, 0.0, [&] {
        ResultFile& f = Get(id);
        double time = 0;
        for (const auto& n : f.levelOrder)
        {
            Level& l = f.levels[n];
            for (size_t c = 0; c < l.dataNames.size(); c++)
                if (l.dataNames[c] == "Time" && !l.data.empty()) time = l.data.back()[c];
        }
        return time;
    });
}

// Forgets a chartable in this reader; the file itself is not changed.
API void DeleteChartableData(int id, const char16_t* chartable, int* iError)
{
    Call(iError, 0, [&] {
        ResultFile& f = Get(id);
        std::string name = FromBstr(chartable);
        GetChart(f, name);
        f.charts.erase(name);
        f.deleted.push_back(name);
        return 0;
    });
}

API int GetLastErrorDescription(int id, char* buffer, int offset, int maxChars)
{
    std::lock_guard<std::mutex> lock(guard);
    return Chunk(lastError, buffer, offset, maxChars);
}
