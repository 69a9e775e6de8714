/*
 * Renderer for a 3D view component that turns geometry into the JSON data sent to the page.
 * InternalCreateData supplies an empty AssemblyWebObject as the component's data. SetGeoData later
 * replaces its body list by walking assemblies, parts, bodies and faces and copying each face's
 * tessellation into vertex and triangle objects. The Scene property exposes the graphics
 * collection created in the constructor, and both background properties throw.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Graphics;
using Melmedex.ACT.Interfaces.UserInterface.Components;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    [UIComponent("webGLComponent", true)]
    public class WebGLComponentRenderer : ComponentRenderer, ISceneGraphComponent
    {
        private Scene _scene;

        #region ISceneGraphComponent Members

        public IGraphicsCollection Scene
        {
            get
            {
                return _scene;
            }
        }

        /// <summary>
        /// Reading or setting either background throws NotSupportedException.
        /// </summary>
        public string Background
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public string Background2
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion

        public WebGLComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
            _scene = new Scene(this);
        }

        protected override DataWebObject InternalCreateData()
        {
            return new AssemblyWebObject(_componentWebObject.Name)
            {
                Bodies = new List<BodyWebObject>()
            };
        }

        public void SetGeoData(IGeoData geo)
        {
            // Expects the data object to be the AssemblyWebObject built by InternalCreateData. The
            // new list discards bodies from any earlier call.
            AssemblyWebObject data = _data as AssemblyWebObject;
            data.Bodies = new List<BodyWebObject>();

            // Every body of every part of every assembly goes into one flat list, so the assembly
            // and part grouping is not kept.
            foreach(IGeoAssembly assembly in geo.Assemblies)
            {
                foreach(IGeoPart part in assembly.Parts)
                {
                    foreach(IBaseGeoBody body in part.Bodies)
                    {
                        BodyWebObject bodyWB = new BodyWebObject();
                        data.Bodies.Add(bodyWB);

                        foreach(IBaseGeoFace face in body.Faces)
                        {
                            // Faces without facets are skipped, but their body is still added, so
                            // a body can end up with no faces.
                            if((face as IGeoTessellation).FacetCount == 0)
                            {
                                continue;
                            }

                            FaceWebObject faceWB = new FaceWebObject();
                            bodyWB.Faces.Add(faceWB);

                            double[] points = (face as IGeoTessellation).Points;

                            // Points is a flat list of x, y, z triples, so six doubles give two
                            // vertices.
                            for(int i = 0; i < points.Length; i += 3)
                            {
                                VertexWebObject vertexWB = new VertexWebObject()
                                {
                                    X = points[i + 0],
                                    Y = points[i + 1],
                                    Z = points[i + 2],
                                };
                                faceWB.Vertices.Add(vertexWB);
                            }

                            int[] indices = (face as IGeoTessellation).Indices;

                            // Indices is read in groups of four. The first entry of each group is
                            // skipped and the next three become the triangle's vertex positions;
                            // for example, 3, 0, 1, 2 gives P1 0, P2 1 and P3 2.
                            for(int i = 0; i < indices.Length; i += 4)
                            {
                                FacetWebObject facetWB = new FacetWebObject()
                                {
                                    P1 = indices[i + 1],
                                    P2 = indices[i + 2],
                                    P3 = indices[i + 3],
                                };
                                faceWB.Facets.Add(facetWB);
                            }
                        }
                    }
                }
            }
        }
    }
}
