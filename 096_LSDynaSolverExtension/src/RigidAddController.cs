/*
 * Marks the nodes chosen in the "Nodes" group's Geometry selection as points in the 3D scene while
 * the object is shown, and removes them on hide. A geometry selection is expanded to the node ids
 * of each region in the "Global" mesh, while a node selection is used as it is. Both paths fill
 * one set, so every node gets one point. Each point is built from the node's coordinates and kept
 * in _shown until onhide removes it.
 */
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Graphics.Entities;
using Melmedex.ACT.Core.Math;
using Melmedex.ACT.Interfaces.Graphics;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Mesh;
using System.Collections.Generic;

namespace LSDynaSolverExtension
{
	public class RigidAddController
	{
		private IMechanicalExtAPI _extApi;
		private readonly IMechanicalUserObject _entity;
		private readonly List<IGraphicsEntity> _shown = new List<IGraphicsEntity>();

		public RigidAddController(IMechanicalExtAPI api, IMechanicalUserObject entity)
		{
			_extApi = api;
			_entity = entity;
		}

		public void onshow(IUserObject entity)
		{
			using (ISuspendController suspend = _extApi.Graphics.Suspend())
			{
				// A set, so nodes shared by several selected regions, such as those on the common
				// edge of two faces, give one point each.
				HashSet<int> ids = new HashSet<int>();
				ISimPropertyGroup geoProps = _entity.Properties.GetByName("Nodes") as ISimPropertyGroup;
				if (geoProps != null)
				{
					ISimProperty geoP = geoProps.Properties.GetByName("Geometry");
					ISelectionInfo selInfo = geoP.Value as ISelectionInfo;
					if (selInfo != null)
					{
						if (selInfo.SelectionType == SelectionTypeEnum.GeometryEntities)
						{
							foreach (int entityId in selInfo.Ids)
							{
								// Each geometry id is looked up as a region of the "Global" mesh
								// and contributes all of its node ids.
								ids.UnionWith(_extApi.DataModel.MeshDataByName("Global").MeshRegionById(entityId).NodeIds);
							}
						}
						else if (selInfo.SelectionType == SelectionTypeEnum.MeshNodes)
						{
							ids.UnionWith(selInfo.Ids);
						}
					}
				}
				// Other selection types leave the set empty, so no points are drawn.
				foreach (int id in ids)
				{
					INode ns = _extApi.DataModel.MeshDataByName("Global").NodeById(id);
					IWorldPoint wp = _extApi.Graphics.CreateWorldPoint(ns.X, ns.Y, ns.Z);
					IPoint3D ip3d = _extApi.Graphics.Scene.Factory3D.CreatePoint(wp, 4);
					ip3d.Color = 255;
					_shown.Add(ip3d);
				}
			}
		}

		/// <summary>
		/// Removes everything the previous onshow added and clears the list, so the next onshow
		/// starts from an empty list.
		/// </summary>
		public void onhide(IUserObject entity)
		{
			foreach (var shown in _shown)
				_extApi.Graphics.Scene.Remove(shown);
			_shown.Clear();
		}
	}
}
