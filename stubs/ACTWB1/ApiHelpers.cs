// Stand-in of the host's ACT tools (assembly Melmedex.ACT.WB1, see README), with the member the ROM viewer (090)
// calls: a mesh read from a file. It reads the ASCII form of a case file (.cas): its nodes (section 10), cells
// (12) and faces (13), ids in hexadecimal; a cell's nodes are those of its faces, and the faces of one cell only
// are the mesh's exterior faces.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Melmedex.ACT.Common.Mesh;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.Post;

namespace Melmedex.ACT.Common
{
    public class ApiHelpers : ITools
    {
        private static readonly Dictionary<int, ElementTypeEnum> CellTypes = new Dictionary<int, ElementTypeEnum>
        {
            { 1, ElementTypeEnum.kTri3 }, { 2, ElementTypeEnum.kTet4 }, { 3, ElementTypeEnum.kQuad4 },
            { 4, ElementTypeEnum.kHex8 }, { 5, ElementTypeEnum.kPyramid5 }, { 6, ElementTypeEnum.kWedge6 }
        };

        public IMeshData GetMeshDataFromFile(string filename, string bodyGrouping = "none")
        {
            var mesh = new MeshWrapper();
            var cellZones = new SortedDictionary<int, int[]>();
            var cellNodes = new Dictionary<int, List<int>>();
            var exteriorFaces = new List<int[]>();
            foreach (var section in Parse(File.ReadAllText(filename)).OfType<List<object>>())
            {
                // Nodes (10), cells (12) and faces (13); their declarations (zone 0) carry nothing to read.
                string index = section[0] as string;
                var header = section.Count > 1 ? section[1] as List<object> : null;
                if (!new[] { "10", "12", "13" }.Contains(index) || header == null || Hex(header[0]) == 0)
                    continue;
                var body = section.Count > 2 ? ((List<object>)section[2]).Cast<string>().ToList() : null;
                int zone = Hex(header[0]), first = Hex(header[1]), last = Hex(header[2]);
                int kind = header.Count > 4 ? Hex(header[4]) : 0;
                switch (index)
                {
                    case "10":
                        int dimension = kind == 0 ? 3 : kind;
                        for (int id = first, i = 0; id <= last; id++, i += dimension)
                            mesh.AddNode(id, Number(body[i]), Number(body[i + 1]), dimension > 2 ? Number(body[i + 2]) : 0);
                        break;
                    case "12":
                        for (int id = first; id <= last; id++)
                            cellZones[id] = new[] { zone, kind == 0 ? Hex(body[id - first]) : kind };
                        break;
                    case "13":
                        for (int id = first, i = 0; id <= last; id++)
                        {
                            // Mixed (0) and polygonal (5) faces give their node count first.
                            int count = kind == 0 || kind == 5 ? Hex(body[i++]) : kind;
                            int[] nodes = body.Skip(i).Take(count).Select(Hex).ToArray();
                            int[] cells = { Hex(body[i + count]), Hex(body[i + count + 1]) };
                            i += count + 2;
                            foreach (int cell in cells.Where(c => c != 0))
                            {
                                List<int> known;
                                if (!cellNodes.TryGetValue(cell, out known))
                                    cellNodes[cell] = known = new List<int>();
                                known.AddRange(nodes.Except(known));
                            }
                            if (cells.Contains(0))
                                exteriorFaces.Add(new[] { cells.Max() }.Concat(nodes).ToArray());
                        }
                        break;
                }
            }
            foreach (var cell in cellZones)
                mesh.AddElement(cell.Key, CellTypes[cell.Value[1]], cellNodes[cell.Key].ToArray(), cell.Value[0], null);
            foreach (int[] face in exteriorFaces)
                mesh.AddExteriorFace(face[0], face.Skip(1).ToArray());
            return mesh;
        }

        public IResultReader GetResultsDataFromFile(string filename)
        {
            throw new NotSupportedException("The tools stand-in reads meshes only.");
        }

        public IGeoData GetGeoDataFromFile(string filename)
        {
            throw new NotSupportedException("The tools stand-in reads meshes only.");
        }

        /// <summary>The file's parenthesized lists: each item a word, a quoted text or a list.</summary>
        private static List<object> Parse(string text)
        {
            var lists = new Stack<List<object>>();
            var current = new List<object>();
            foreach (Match token in Regex.Matches(text, "\"[^\"]*\"|[()]|[^\\s()\"]+"))
            {
                if (token.Value == "(")
                {
                    var list = new List<object>();
                    current.Add(list);
                    lists.Push(current);
                    current = list;
                }
                else if (token.Value == ")")
                    current = lists.Pop();
                else
                    current.Add(token.Value);
            }
            return current;
        }

        private static int Hex(object word)
        {
            return int.Parse((string)word, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }

        private static double Number(string word)
        {
            return double.Parse(word, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
