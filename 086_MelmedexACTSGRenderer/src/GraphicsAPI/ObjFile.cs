/*
 * At construction, writes the given tessellations into one text file in Wavefront OBJ layout and
 * keeps its path so Delete can remove it. All tessellations share one vertex list, so each one's
 * face indices are shifted past the vertices written before it. Coordinates are formatted with the
 * invariant culture, so decimals use a dot.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Tessellation = Melmedex.ACT.Core.Graphics.Tessellation;

namespace Melmedex.ACT.SGRenderer.GraphicsAPI
{
    /// <summary>
    /// Tessellations written as a Wavefront .obj file (vertices, normals, triangles), the shape
    /// file a custom symbol is drawn from.
    /// </summary>
    internal class ObjFile
    {
        public ObjFile(IList<Tessellation> tessellations, string filePath)
        {
            FilePath = filePath;
            var text = new StringBuilder();
            int offset = 0;
            foreach (Tessellation tessellation in tessellations)
            {
                IList<double> xyz = tessellation.VertexCoordinates;
                // Steps by three and drops a trailing incomplete triple, which matches the integer
                // division in the offset: 7 values give 2 vertices.
                for (int i = 0; i + 2 < xyz.Count; i += 3)
                    text.AppendLine(string.Format(CultureInfo.InvariantCulture, "v {0} {1} {2}", xyz[i], xyz[i + 1], xyz[i + 2]));
                IList<double> normals = tessellation.NormalCoordinates;
                if (normals != null)
                    for (int i = 0; i + 2 < normals.Count; i += 3)
                        text.AppendLine(string.Format(CultureInfo.InvariantCulture, "vn {0} {1} {2}", normals[i], normals[i + 1], normals[i + 2]));
                IList<int> connectivities = tessellation.Connectivities;
                if (connectivities != null)
                    for (int i = 0; i + 2 < connectivities.Count; i += 3)
                        text.AppendLine(string.Format("f {0} {1} {2}", offset + connectivities[i] + 1, offset + connectivities[i + 1] + 1, offset + connectivities[i + 2] + 1));
                // Example: a first tessellation with 12 coordinates (4 vertices) and the face 0 1
                // 2 gives "f 1 2 3". In the next tessellation, index 0 becomes 4 + 0 + 1 = 5,
                // because OBJ indices start at 1.
                offset += xyz.Count / 3;
            }
            // Creates the folder if it is missing; WriteAllText replaces any existing file.
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            File.WriteAllText(filePath, text.ToString());
        }

        public string FilePath { get; private set; }

        public void Delete()
        {
            // Does nothing when the file is already gone.
            if (File.Exists(FilePath))
                File.Delete(FilePath);
        }
    }
}
