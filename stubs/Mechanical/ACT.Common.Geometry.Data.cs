// Stand-in of the structural editor's geometry (see README): the in-memory geometry of a model (its assemblies,
// parts and bodies) as the ACT interfaces see it, with the members 096 calls.
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.Geometry;

namespace Melmedex.ACT.Common.Geometry
{
    /// <summary>The geometry of the model: its assemblies.</summary>
    public class GeoDataWrapper : IGeoData
    {
        public IList<IGeoAssembly> Assemblies { get; } = new List<IGeoAssembly>();

        public IGeoEntity GeoEntityById(int refId)
        {
            foreach (GeoPartWrapper part in Assemblies.SelectMany(a => a.Parts))
            {
                if (part.Id == refId)
                    return part;
                IGeoEntity body = part.Bodies.OfType<IGeoEntity>().FirstOrDefault(b => b.Id == refId);
                if (body != null)
                    return body;
            }
            return null;
        }
    }

    public class GeoAssemblyWrapper : IGeoAssembly
    {
        public string Name { get; set; }
        public IList<IGeoPart> Parts { get; } = new List<IGeoPart>();
        public string Unit { get; set; } = "m";
        public int Dimension { get; set; } = 3;
    }

    public class GeoPartWrapper : IGeoPart
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public IList<IBaseGeoBody> Bodies { get; } = new List<IBaseGeoBody>();
        public GeoCellTypeEnum Type { get { return GeoCellTypeEnum.GeoPart; } }
        public IGeoPart Part { get { return this; } }
        public IGeoData GeoData { get; set; }

        public double[] GetBoundingBox()
        {
            return null;
        }

        /// <summary>Adds a body of the part (its id is the topology the mesh refers to).</summary>
        public GeoBodyWrapper AddBody(int id, string name, GeoBodyTypeEnum type, object material)
        {
            var body = new GeoBodyWrapper { Id = id, Name = name, BodyType = type, Material = material, Part = this, GeoData = GeoData, Suppressed = false };
            Bodies.Add(body);
            return body;
        }
    }

    public partial class GeoBodyWrapper : IGeoBody
    {
        public string Name { get; set; }
        public IList<IGeoShell> Shells { get; } = new List<IGeoShell>();
        public object Material { get; set; }
        public object CrossSection { get; set; }
        public string CrossSectionOffsetType { get; set; }
        public IEnumerable<double> CrossSectionOffset { get; set; }
        public double Thickness { get; set; }
        public IGeoPart Part { get; set; }
        public IGeoData GeoData { get; set; }

        bool IGeoBody.Suppressed { get { return Suppressed ?? false; } }
    }
}
