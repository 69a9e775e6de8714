/*
 * Highlights the bodies selected in the "Slave Rigid Body" group's Geometry property while the
 * object is shown, and removes them on hide. onshow builds one geometry graphic per selected body
 * inside a graphics suspend scope and records it in _shown. onhide removes each recorded graphic
 * and empties the list.
 */
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Graphics.Entities;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.Common;
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.Graphics;

namespace LSDynaSolverExtension
{
	public class RigidMergeController
	{
		private IMechanicalExtAPI _extApi;
		private readonly IMechanicalUserObject _entity;
		private readonly List<IGraphicsEntity> _shown = new List<IGraphicsEntity>();

		public RigidMergeController(IMechanicalExtAPI api, IMechanicalUserObject entity)
		{
			_extApi = api;
			_entity = entity;
		}

		public void onshow(IUserObject entity)
		{
			using (ISuspendController suspend = _extApi.Graphics.Suspend())
			{
				// A set, so a body id selected twice gets a single graphic.
				HashSet<int> ids = new HashSet<int>();
				ISimPropertyGroup geoProps = _entity.Properties.GetByName("Slave Rigid Body") as ISimPropertyGroup;
				if (geoProps != null)
				{
					ISimProperty geoP = geoProps.Properties.GetByName("Geometry");
					ISelectionInfo selInfo = geoP.Value as ISelectionInfo;
					// Only geometry-entity selections count; a missing group, an empty value or a
					// mesh selection shows nothing.
					if (selInfo != null && selInfo.SelectionType == SelectionTypeEnum.GeometryEntities)
					{
						ids.UnionWith(selInfo.Ids);
					}
				}
				foreach (int id in ids)
				{
					IGeoEntity geoEntity = _extApi.DataModel.GeoData.GeoEntityById(id);
					var geoGraphics = _extApi.Graphics.Scene.Factory3D.CreateGeometry(geoEntity);
					geoGraphics.Color = 255; //blue
					geoGraphics.FaceColor = 255;
					geoGraphics.EdgeColor = 255;
					geoGraphics.VertexColor = 255;
					_shown.Add(geoGraphics);
				}
			}
		}

		/// <summary>
		/// Clearing after removal means the next onshow does not remove these graphics a second
		/// time.
		/// </summary>
		public void onhide(IUserObject entity)
		{
			foreach (var shown in _shown)
				_extApi.Graphics.Scene.Remove(shown);
			_shown.Clear();
		}
	}
}
