/*
 * Turns part, body, face, edge and vertex data into a shared-topology definition for the scene
 * graph, and maps picks back to those source entities. The constructors only collect the geo data.
 * When the entity is attached, OnAttached walks every data set and gives each entity a fresh
 * collection-wide id, recorded in a lookup. It then finalizes the definition and binds it,
 * together with the collection's topology filter, to a configuration attached to the render style.
 * A later selection resolves the picked id through that lookup and reports it to the collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melviren.SceneGraph.Components;
using Melviren.SceneGraph.Nodes;
using Melviren.SceneGraph.Nodes.SharedTopology;
using Melmedex.ACT.Core.Graphics;
using Melmedex.ACT.Core.Math;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Graphics;
using Melmedex.ACT.Interfaces.Graphics.Entities;
using Melmedex.ACT.SGRenderer.GraphicsAPI.SharedTopology;
using Melmedex.ACT.SGRenderer.Utilities;

namespace Melmedex.ACT.SGRenderer.GraphicsAPI
{
    public class Geometry3D : AbstractGraphicsEntity, IGeometry3D, ISelectableEntity
    {
        /// <summary>
        /// Accumulates parts, bodies, faces, edges and vertex groups during traversal, and produces
        /// the Definition when FinalizeDefinition is called.
        /// </summary>
        private readonly SharedTopologyBuilder _sharedTopologyBuilder;
        private readonly Appearance _mainAppearance;
        private readonly Configuration _mainConfiguration;
        private Definition _definition;
        /// <summary>
        /// Maps each internal id given to the builder back to the geo entity's own Id; several
        /// internal ids can point to one entity id.
        /// </summary>
        readonly Dictionary<int, int> _entityIdByInternalId;

        /// <summary>
        /// Setup shared by both public constructors. The appearance starts with faces, edges and
        /// vertices all drawn, the configuration uses that appearance, and the builder is bound to
        /// the collection's scene graph with the strings "Length" and "m".
        /// </summary>
        private Geometry3D(GraphicsCollection graphicsCollection)
            :base(graphicsCollection)
        {
            _mainAppearance = GraphicsCollection.Factory.Create<Appearance>("model.main.appeance");
            _mainAppearance.DrawBoundingFaces = true;
            _mainAppearance.DrawBoundingEdges = true;
            _mainAppearance.DrawBoundingVertices = true;

            _mainConfiguration = GraphicsCollection.Factory.Create<Configuration>("model.main.configuration");
            _mainConfiguration.Appearance = _mainAppearance;
           
            _sharedTopologyBuilder = new SharedTopologyBuilder(graphicsCollection.SceneGraphNode,"Length", "m");
            _entityIdByInternalId = new Dictionary<int, int>();
            // Vertices are drawn with an XCross pattern at point size 10 until VertexSize changes
            // it.
            RenderStyle.PointPattern = PointPattern.XCross;
            RenderStyle.PointSize = 10;
        }

        public Geometry3D(GraphicsCollection graphicsCollection, IGeoData geoData) : this(graphicsCollection)
        {
            _geoDataCollection = new List<IGeoData> {geoData};
        }

        public Geometry3D(GraphicsCollection graphicsCollection, IEnumerable<IGeoEntity> geoEntities) : this(graphicsCollection)
        {
            // The sequence is materialised once unless it is already an array.
            var enumGeoEntities = geoEntities as IGeoEntity[] ?? geoEntities.ToArray();
            _geoDataCollection = new List<IGeoData>();
            foreach (var geoEntity in enumGeoEntities)
            {
                _geoDataCollection.Add(geoEntity.GeoData);
            }
        }
        private readonly List<IGeoData> _geoDataCollection;

        /// <summary>
        /// All geo data is traversed before FinalizeDefinition runs, and the configuration receives
        /// its definition and filter before it is attached to RenderStyle.
        /// </summary>
        protected internal override void OnAttached()
        {
            foreach (var geoData in _geoDataCollection)
            {
                TraverseGeoData(geoData);
            }
            // FinalizeDefinition runs once, after every data set has been added, so the definition
            // covers all of them together.
            _definition = _sharedTopologyBuilder.FinalizeDefinition();
            _mainConfiguration.Definition = _definition;
            _mainConfiguration.Filter = GraphicsCollection.TopologyFilter;
            RenderStyle.Attach(_mainConfiguration);
            base.OnAttached();     
            Redraw();
        }
        public double VertexSize
        {
            get { return RenderStyle.PointSize; }
            // The cast to uint drops the fraction, so setting 7.9 stores 7 and the getter then
            // returns 7.
            set { RenderStyle.PointSize = (uint)value; }
        }

        public bool DisplayVertex
        {
            get { return _mainAppearance.DrawBoundingVertices; }
            set { _mainAppearance.DrawBoundingVertices = value; }
        }

        public bool DisplayEdge
        {
            get { return _mainAppearance.DrawBoundingEdges; }
            set { _mainAppearance.DrawBoundingEdges = value; }
        }

        public bool DisplayFace {
            get { return _mainAppearance.DrawBoundingFaces; }
            set { _mainAppearance.DrawBoundingFaces = value; }
        }
        public int VertexColor { get; set; }

        public int EdgeColor { get; set; }

        public int FaceColor { get; set; }

        public override void Redraw() { }

        /// <summary>
        /// Identifies this entity's configuration node in the scene graph.
        /// </summary>
        public ulong NodeId { get { return _mainConfiguration.UniqueNodeId; } }

        /// <summary>
        /// Draws a fresh id from the collection's generator and records which geo entity id it
        /// stands for; the builder receives this internal id, not the entity id.
        /// </summary>
        private int GetInternalIdMappedToEntityId(int entityId)
        {
            var internalId = GraphicsCollection.GetNewUniqueId();
            _entityIdByInternalId.Add(internalId,entityId);           
            return internalId;
        }
        /// <summary>
        /// Only the parts of the first assembly are traversed. For each body, faces come first,
        /// then edges, then one vertex group holding all its vertices. A face listed under two
        /// bodies is visited once for each body, so it gets two internal ids that both map to the
        /// same entity id.
        /// </summary>
        private void TraverseGeoData(IGeoData geoData)
        {
            var parts = geoData.Assemblies[0].Parts;
            foreach (var part in parts)
            {
                var partId = GetInternalIdMappedToEntityId(part.Id);
                _sharedTopologyBuilder.AddPart(partId);
                var bodies = part.Bodies;
                foreach (var body in bodies)
                {
                    var bodyId = GetInternalIdMappedToEntityId(body.Id);
                    _sharedTopologyBuilder.AddBody(bodyId, partId);
                    var faces = body.Faces;
                    foreach (var face in faces)
                    {
                        var faceId = GetInternalIdMappedToEntityId(face.Id);
                        // A face that belongs to more than one body is passed to the builder
                        // flagged as shared.
                        var inMultipleBodies = face.Bodies.Count > 1;
                        var tesselationSlot = GetTesselation(face);
                        _sharedTopologyBuilder.AddFace(faceId, bodyId, tesselationSlot, inMultipleBodies);
                    }
                    var edges = body.Edges;
                    foreach (var edge in edges)
                    {
                        var edgeId = GetInternalIdMappedToEntityId(edge.Id);
                        var tesselation = GetTesselation(edge);
                        _sharedTopologyBuilder.AddEdge(edgeId, bodyId, tesselation);
                    }
                    var vertices = body.Vertices;
                    // A body with no vertices adds no vertex group at all.
                    if (vertices.Any())
                    {
                        var vertexCoords = new List<double>();
                        var vertexIds = new List<int>();
                        foreach (var vertex in vertices)
                        {
                            var vertexId = GetInternalIdMappedToEntityId(vertex.Id);

                            // Coordinates are flattened into x, y, z triples that line up with
                            // vertexIds; two vertices give six coordinates and two ids.
                            vertexCoords.Add(vertex.X);
                            vertexCoords.Add(vertex.Y);
                            vertexCoords.Add(vertex.Z);

                            vertexIds.Add(vertexId);
                        }
                        _sharedTopologyBuilder.AddVertexGroup(vertexIds.ToArray(), bodyId, vertexCoords);
                    }
                }
            }
        }

        /// <summary>
        /// Casts the entity to IGeoTessellation and keeps three of every four index entries,
        /// dropping positions 0, 4, 8 and so on. For example, indices [9,1,2,3,9,4,5,6] become
        /// [1,2,3,4,5,6]. Points and normals pass through unchanged.
        /// </summary>
        private Tessellation GetTesselation(IBaseGeoEntity geoEntity)
        {           
           var points = ((IGeoTessellation)geoEntity).Points;
           var normals = ((IGeoTessellation)geoEntity).Normals;
           var indices = ((IGeoTessellation)geoEntity).Indices;
           var tempIndices = new List<int>();
           for (var i = 0; i < indices.Count(); i++)
           {
               if (i % 4 !=0)
               {
                    tempIndices.Add(indices[i]);
               }
           }
            return new Tessellation(points, normals, tempIndices);
        }

        /// <summary>
        /// Resolves the picked internal id to its geo entity, logs that entity's Id and Type, and
        /// then has the collection raise ChildSelected.
        /// </summary>
        public void OnSelected(SelectedNode selectedNode)
        {
            var internalId = selectedNode.SelectedEntityId;
            var geoEntity = GetGeoEntityById(internalId);
            Log.WriteMessage("geoEntity Id selected:" + geoEntity.Id);
            Log.WriteMessage("geoEntity Type selected:" + geoEntity.Type);
            GraphicsCollection.OnChildSelected();

        }

        /// <summary>
        /// Returns null when the id was never mapped or when no data set knows the entity;
        /// otherwise the first data set that returns a match wins.
        /// </summary>
        private IGeoEntity GetGeoEntityById(int id)
        {
            int entityId;
            if (_entityIdByInternalId.TryGetValue(id, out entityId))
            {
                foreach (var geoData in _geoDataCollection)
                {
                    var result = geoData.GeoEntityById(entityId);
                    if (result != null)
                    {
                        return result;
                    }
                }              
            }
            return null;
        }
    }
}
