/*
 * Builds per-kind menu filtering states for the Mechanical GUI. Each state pulls the ds applet
 * object from the data model, reaches its GUI driver, and registers one DirtyMenuListener on the
 * driver's menu listener at a fixed slot. The listener is handed the same _filters list that
 * EnableFilter and DisableFilter edit, so adding or removing an environment ID changes the
 * filtering without registering again. The strain state filters two toolbars at slot 0. The
 * restart state filters six toolbars plus a list of command string IDs at slot 2, and Dispose
 * removes whichever slot the state used.
 */
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Mechanical;

namespace MechanicalTools
{

	public abstract class CustomGuiState
	{
		protected readonly MechanicalExtensionAPI _main;
		/// <summary>
		/// Stays null when the data model isn't a MechanicalDataModel or its internal object isn't
		/// a dictionary. In that case no driver is found and no listener is registered.
		/// </summary>
		Melmedex.Common.Interop.DSWBApplet.IDSAppObject _ds;
		/// <summary>
		/// Null whenever the chain ds → GUIState → GUIDriver breaks. Every listener add and remove
		/// checks it, so a state without a driver does nothing.
		/// </summary>
		protected Melmedex.Common.Interop.WBGUIDriver.IWBGUIDriver _guidriver = null;
		protected abstract void AddMenuListenerImpl();
		/// <summary>
		/// Shared by reference with the listener built in AddMenuListenerImpl. Field initializers
		/// run before the constructor body, so the list already exists when the listener captures
		/// it.
		/// </summary>
		internal List<FilterInfo> _filters = new List<FilterInfo>();
		public CustomGuiState(MechanicalExtensionAPI api)
		{
			_main = api;

			if (_main.DataModel is MechanicalDataModel mechanicalDataModel)
			{
				if (mechanicalDataModel.InternalObject is Dictionary<string, object> internalDe)
				{
					_ds = internalDe["ds"] as Melmedex.Common.Interop.DSWBApplet.IDSAppObject;
				}
			}

			var ds = _ds;
			if (ds != null)
			{
				var guiState = ds.GUIState as Melmedex.Common.Interop.DSGUIState.IDSGUIState;
				if (guiState != null)
				{
					_guidriver = guiState.GUIDriver as Melmedex.Common.Interop.WBGUIDriver.IWBGUIDriver;
				}
			}

			// Called last, after _guidriver is set, because the override reads it. Being a virtual
			// call from the base constructor, the override runs before the derived constructor
			// body.
			AddMenuListener();
		}
		void AddMenuListener()
		{
			AddMenuListenerImpl();
		}
		/// <summary>
		/// Removes the listener slot this state registered in (slot 2 for the restart state, else slot 0).
		/// </summary>
		public void Dispose()
		{
			if (_guidriver != null)
			{
				_guidriver.MenuListener.RemoveListenerExternal(
					this is RestartCustomGuiState ? 2 : 0);
			}
		}

		/// <summary>
		/// An analysis that isn't a Mechanical Analysis, or has no internal environment, is
		/// recorded with environment ID 0. Each call appends, so enabling the same analysis twice
		/// yields two entries.
		/// </summary>
		public void EnableFilter(Melmedex.ACT.Interfaces.Analysis.IAnalysis analysis)
		{
			var mechanicalAnalysis = analysis as Melmedex.ACT.Automation.Mechanical.Analysis;

			var envID = 0;

			if (mechanicalAnalysis != null)
			{
				var environInfo = mechanicalAnalysis.InternalObject;
				if (environInfo != null)
				{
					envID = environInfo.ID;
				}
			}
			var filter = new FilterInfo(envID);
			_filters.Add(filter);
		}

		/// <summary>
		/// Removes every entry with the analysis's environment ID, so one call undoes any number of
		/// EnableFilter calls. Non-Mechanical analyses and null environments leave the list
		/// unchanged.
		/// </summary>
		public void DisableFilter(IAnalysis analysis)
		{
			if (analysis is Melmedex.ACT.Automation.Mechanical.Analysis mechanicalAnalysis)
			{
				var listenerEnv = mechanicalAnalysis.InternalObject;
				if (listenerEnv != null)
				{
					_filters.RemoveAll(o => o.EnvId == listenerEnv.ID);
				}
			}
		}
	}

	

	public class StrainCustomGuiState : CustomGuiState
	{
		public StrainCustomGuiState(MechanicalExtensionAPI api) : base(api)
		{

		}

		protected override void AddMenuListenerImpl()
		{
			if (_guidriver != null)
			{
				Melmedex.Common.Interop.WBGUIDriver.IWBMenuListenerExternal dirty = new DirtyMenuListener(_main, _filters);
				(dirty as DirtyMenuListener)?.toolBarsToFilter.Add("ID_Strain");
				(dirty as DirtyMenuListener)?.toolBarsToFilter.Add("ID_JointBodyScopingGround");
				// Slot 0 is the slot Dispose removes for this kind of state.
				_guidriver.MenuListener.AddListenerExternal(0, dirty);
			}
		}
	}

	public class RestartCustomGuiState : CustomGuiState
	{
		public RestartCustomGuiState(MechanicalExtensionAPI api) : base(api)
		{

		}

		protected override void AddMenuListenerImpl()
		{
			if (_guidriver != null)
			{
				// The setup matches the strain state, but with six toolbars and, below, individual
				// command string IDs. An entry matches if either its toolbar or its own string ID
				// is listed.
				Melmedex.Common.Interop.WBGUIDriver.IWBMenuListenerExternal dirty = new DirtyMenuListener(_main, _filters);
				var en = (dirty as DirtyMenuListener);
				en.toolBarsToFilter.Add("ID_Strain");
				en.toolBarsToFilter.Add("ID_Inertial");
				en.toolBarsToFilter.Add("ID_Loads");
				en.toolBarsToFilter.Add("ID_Supports");
				en.toolBarsToFilter.Add("ID_Conditions");
				en.toolBarsToFilter.Add("ID_NodalAdvancedFE");


				List<string> msgList = new List<string>()
				{
					"ID_EnvironmentInsertAccelerationCondition",
					"ID_GravityCondition",
					"ID_EnvironmentInsertRotationCondition",

					"ID_EnvironmentInsertStructuralLoadPressure",//LoadPressure
					"ID_EnvironmentInsertPipePressure",//InternalPressurePipeFlow
					"ID_EnvironmentInsertStructuralLoadHydrostaticPressure",//HydrostaticPressure
					"ID_EnvironmentInsertStructuralLoadForce",//Force
					"ID_EnvironmentInsertStructuralLoadRemoteForce",//RemoteForce
					"ID_EnvironmentInsertStructuralLoadBoltLoadedCylinder",//BoltLoadedCylindre
					"ID_EnvironmentInsertStructuralLoadPretensionBolt",//PretensionBolt
					"ID_EnvironmentInsertStructuralLoadFreeMoment",//FreeMoment
					"ID_EnvironmentInsertStructuralLoadGeneralizedPlaneStrain",//GeneralizedPlaneStrain
					"ID_EnvironmentInsertStructuralLoadLinePressure",//LinePressure

					"ID_EnvironmentInsertDisplacementFixedSupport",//FixedSupport
					"ID_EnvironmentInsertDisplacementKnown",//Displacement
					"ID_RemoteDisplacement",//RemoteDisplacement
					"ID_EnvironmentInsertVelocityKnown",//KnownVelocity
					"ID_EnvironmentInsertTransmitBC",//TransmittableBC
					"ID_EnvironmentInsertDisplacementFrictionless",//SurfaceSupport
					"ID_EnvironmentInsertFEPressure",//NodalPressure
					"ID_EnvironmentInsertFEDisplacement",//NodalDisplacement
					"ID_EnvironmentInsertFEForce",//NodalForce
					"ID_EnvironmentInsertJointCondition",//JointLoad
					"ID_EnvironmentInsertElasticSupport",//ElasticSupport
					"ID_EnvironmentInsertDisplacementPinnedCylinder",//PinnedCylindre
					"ID_EnvironmentInsertDisplacementFixedCylindrically",//FixedCylindre
					"ID_EnvironmentInsertDisplacementSimpleSupport",//SimpleSupport
					"ID_EnvironmentInsertDisplacementRotation",//Rotational displacement
					"ID_NodalOrientation",//NodalOrientation
					"ID_EnvironmentInsertFERotation",//Nodal Rotations
				};
				en.StringIdToFilter.AddRange(msgList);

				// Slot 2 keeps this listener apart from the strain listener at slot 0, and it is
				// the slot Dispose removes for a restart state.
				_guidriver.MenuListener.AddListenerExternal(
					2,
					dirty);
			}
		}
	}
}
