/*
 * Highlights the bodies picked in the object's "Master Bodies" selection while the object is
 * shown, and removes them when it is hidden. onshow creates one geometry graphic per selected body
 * inside a graphics suspend scope and records each in _shown. onhide removes every recorded
 * graphic from the scene and clears the list, so each onshow's graphics are removed by the next
 * onhide.
 */
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Graphics.Entities;
using Melmedex.ACT.Mechanical;
using Melmedex.ACT.Automation.Mechanical;
using Entities = Melmedex.ACT.Automation.Mechanical;
using Geometry = Melmedex.ACT.Automation.Mechanical;
using Analysis = Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.DataModel;
using System.Collections.Generic;

namespace LSDynaSolverExtension
{
	public class EulerLagrangeController
	{
		private IMechanicalExtAPI _extApi;
		private readonly IMechanicalUserObject _entity;
		private readonly List<IGraphicsEntity> _shown = new List<IGraphicsEntity>();

		public EulerLagrangeController(IMechanicalExtAPI api, IMechanicalUserObject entity)
		{
			_extApi = api;
			_entity = entity;
		}

		public void onshow(IUserObject entity)
		{
			using (var suspend = _extApi.Graphics.Suspend())
			{
				// A set, so a body id listed twice gets only one graphic.
				HashSet<int> bodiesIds = new HashSet<int>();
				ISimPropertyGroup geoProps1 = _entity.Properties.GetByName("Master Bodies") as ISimPropertyGroup;
				if (geoProps1 != null)
				{
					// The group itself holds the selection; selections that are not geometry
					// entities, such as mesh nodes, add no ids and show nothing.
					ISelectionInfo selInfo1 = (geoProps1 as ISimProperty).Value as ISelectionInfo;
					if (selInfo1 != null && selInfo1.SelectionType == SelectionTypeEnum.GeometryEntities)
					{
						bodiesIds.UnionWith(selInfo1.Ids);
					}
				}
				foreach (int id in bodiesIds)
				{
					IGeoEntity ige = _extApi.DataModel.GeoData.GeoEntityById(id);
					var geoGraphics = _extApi.Graphics.Scene.Factory3D.CreateGeometry(ige);
					geoGraphics.Color = 255; //blue
					geoGraphics.FaceColor = 255;
					geoGraphics.EdgeColor = 255;
					geoGraphics.VertexColor = 255;
					_shown.Add(geoGraphics);
				}
			}
		}

		public void onhide(IUserObject entity)
		{
			foreach (var shown in _shown)
				_extApi.Graphics.Scene.Remove(shown);
			_shown.Clear();
		}
	}

}
