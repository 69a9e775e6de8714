/*
 * Highlights the geometry entities named by a selection set. Each execution first removes the
 * highlight drawn before. It then reads the SelectionSet input, resolves every member id through
 * the geometry data, and draws the whole list as one geometry entity with Color 255. An input that
 * is not a SelectionSet, or a value that is not enumerable, ends the run with nothing drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.FieldEngine.Core;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Graphics;
using Melmedex.ACT.Interfaces.Graphics.Entities;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Language.Core;
using Melmedex.ACT.SGRenderer.GraphicsAPI;

namespace Melmedex.ACT.SGRenderer.Consumers
{
    public class GeometryHighlighterConsumer : ActionInstance
    {
        private IGeoData _geoData;
        private SceneGraphComponentRenderer _component;
        /// <summary>
        /// Entities this consumer drew and must delete. Clear hides and deletes each one, then
        /// empties the list.
        /// </summary>
        private List<IGraphicsEntity> _entities = new List<IGraphicsEntity>();

        public GeometryHighlighterConsumer(SGActionDefinition definition, int id, string workflowName)
            : base(definition, id, workflowName)
        {
            _geoData = definition.Model.GeoData;
            _component = definition.Model.Component;
        }

        public void Clear()
        {
            foreach (var entity in _entities)
            {
                entity.Visible = false;
                entity.Delete();
            }
            _entities.Clear();
        }

        protected override void InternalExecute()
        {
            // Clearing comes first, so even an early return below still removes the previous
            // highlight.
            Clear();
            var p = GetInputExpression("SelectionSet");
            var sel = p as SelectionSet;
            if (sel == null)
            {
                return;
            }
            var members = sel.GetValue() as System.Collections.IEnumerable;
            if(members==null)
            {
                return;
            }
            var enumerator = members. GetEnumerator();
            var geoEntities = new List<IGeoEntity>();
            while (enumerator.MoveNext())
            {
                var geoEntity = _geoData.GeoEntityById(Convert.ToInt32(enumerator.Current));
                geoEntities.Add(geoEntity);
            }
            
            {
                // An empty selection draws nothing; otherwise one entity covers all the selected
                // geometry.
                if (geoEntities.Any())
                {
                    var entity = (_component.Scene.Factory3D as GraphicsAPI.Factory3D).CreateGeometryEntity(geoEntities);
                    entity.Color = 255;
                    _entities.Add(entity);
                }
            }
        }
    }
}
