/*
 * Reports the state of an ICE setup component by checking the upstream mesh component and the mesh
 * status of each selected crank angle. Execute takes its starting state from DefaultState,
 * resolves the system behind Container, and reads ICE and setup properties under container read
 * locks. If the mesh component is not UpToDate it stops with NeedsAttention. For cold flow runs
 * without a key grid, a failed angle gives RequiresUserIntervention and an unfinished angle keeps
 * the starting state. Every exit passes the chosen state and its GetQuickHelpText string to the
 * State output.
 */
using System;
using System.Collections.ObjectModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ParameterManager;
using Melmedex.ICEngine.Data;

namespace Melmedex.ICEngine.Queries
{
	/// <summary> Get the Statis of the ICE Setup component. </summary>
	[Query("GetICESetupComponentStatus")]
	public class GetICESetupComponentStatusQuery : IQuery
	{
		/// <summary> Container </summary>
		[Parameter]
		public DataContainerReference Container;
		/// <summary>
		/// When omitted, the starting state is the default value of the State enum, which is the
		/// result whenever an unfinished mesh is found.
		/// </summary>
		[Parameter(IsOptional = true)]
		public ComponentState DefaultState;
		[Parameter(IsOptional = true, IsReturnValue = true) ]
		public Output<ComponentState> State;
		
		public void Execute(IQueryContext context)
		{

			// A null DefaultState falls back to the enum's default value rather than failing.
			Melmedex.ProjectSchematic.State state = DefaultState != null ? DefaultState.State : default(Melmedex.ProjectSchematic.State);
			DataReference matSystem = null;
			DataContainerReference materialContainer = null;

			matSystem = Addin.GetSystemReferenceFromContainerReference(CurrentContext.AsQueryContext, Container);
			DataReference icSystem = Addin.GetSystemReferenceFromContainerReference(context, Container);
			DataContainerReference icContainer = GetContainerForSystemComponentQuery.InvokeAndWait(icSystem, "ICE");
			ReadOnlyCollection<DataReference> icDataRefs;
			using (context.ContainerReadLock(icContainer))
			{
				// Only the first ICEData reference is read when several exist.
				icDataRefs = context.Project.GetDataReferencesByType(icContainer, "ICEData");
				if (icDataRefs.Count > 0)
				{
					ICESolverType icDataSolverType = (ICESolverType)context.Project.GetProperty(icDataRefs[0], "ICSolver");
					enumICForteSimulationType eForteSimulationType = (enumICForteSimulationType)context.Project.GetProperty(icDataRefs[0], "ICForteSimulation");
				}
			}

			if(matSystem != null)
			{
				materialContainer = GetContainerForSystemComponentQuery.InvokeAndWait(matSystem , "Mesh");
			}
			// The first component returned is indexed below, so the mesh container must yield at
			// least one component.
			var materialComponents = GetComponentsForContainerQuery.InvokeAndWait(context, materialContainer, false);
			var materialComponentState = GetSystemComponentStateQuery.InvokeAndWait(context, materialComponents[0]);

			// Any state other than UpToDate, for example NeedsUpdate, returns NeedsAttention
			// before the setup data is read.
			if (materialComponentState.State != Melmedex.ProjectSchematic.State.UpToDate)
			{
				state = Melmedex.ProjectSchematic.State.NeedsAttention;
				Output.SetIfNotNull(State, new ComponentState(state, GetQuickHelpText(state)));
				return;
			}

			// Starts true, so an empty angle list or a non cold flow run ends as UpToDate.
			bool bSetup = true;

			System.Collections.Generic.List<double> selectedCAList = new System.Collections.Generic.List<double>();
			System.Collections.Generic.Dictionary<double, string> CAMeshStatus = new System.Collections.Generic.Dictionary<double, string>();
			enumYN iKeyGridOption = enumYN.eICNo;
			int keySytemType = 0;		// How the keygrid is generated
			// Without ICESetupData the defaults hold: an empty angle list, no key grid and system
			// type 0, which leads to UpToDate.
			using (context.ContainerReadLock(Container))
			{
				ReadOnlyCollection< DataReference> icSetupDataRefs = context.Project.GetDataReferencesByType(Container, "ICESetupData");
				if (icSetupDataRefs.Count > 0)
				{
					selectedCAList = (System.Collections.Generic.List<double>)context.Project.GetProperty(icSetupDataRefs[0], "SelectedCrankAngles");
					CAMeshStatus = (System.Collections.Generic.Dictionary<double, string>)context.Project.GetProperty(icSetupDataRefs[0], "CAMeshStatus");
					iKeyGridOption = (enumYN)context.Project.GetProperty(icSetupDataRefs[0], "ICKeyGridOption");
					keySytemType = (int)context.Project.GetProperty(icSetupDataRefs[0], "KeyGridSytemType");
				}
			}


			enumICSimulationType iICSimulationType = enumICSimulationType.eICSimulationColdFlow;
			using (context.ContainerReadLock(icContainer))
			{
				icDataRefs = context.Project.GetDataReferencesByType(icContainer, "ICEData");
				if (icDataRefs.Count > 0)
				{
					// Without ICEData the type stays cold flow, so the per-angle mesh check still
					// runs.
					iICSimulationType = (enumICSimulationType)context.Project.GetProperty(icDataRefs[0], "ICSimulationType");
					ICESolverType icDataSolverType = (ICESolverType)context.Project.GetProperty(icDataRefs[0], "ICSolver");
				}
			}

			// Only when it is cold flow simulation
			if (iICSimulationType == enumICSimulationType.eICSimulationColdFlow &&  
				iKeyGridOption != enumYN.eICYes && keySytemType != 1 )	
			{
				// Angles missing from CAMeshStatus are skipped and do not clear bSetup. With
				// angles 10 and 20 marked "Mesh Generated" and "Pending", angle 20 clears bSetup.
				for (int ic = 0; ic < selectedCAList.Count; ic++)
				{
					if (CAMeshStatus.ContainsKey(selectedCAList[ic]))
					{
						// If one mesh fails, the component remains in fail state.
						if (CAMeshStatus[selectedCAList[ic]].IndexOf("Failed") >= 0)
						{
							state = Melmedex.ProjectSchematic.State.RequiresUserIntervention;
							Output.SetIfNotNull(State, new ComponentState(state, GetQuickHelpText(state)));
							return;
						}
						// Exact, case-sensitive comparisons; only these two strings count as a
						// finished mesh.
						if (CAMeshStatus[selectedCAList[ic]] != "Mesh Generated" 
							&& CAMeshStatus[selectedCAList[ic]] != "Imported")
						{
							bSetup = false;
						}
					}
				}
			}

			if (bSetup)
			{
				state = Melmedex.ProjectSchematic.State.UpToDate;
				Output.SetIfNotNull(State, new ComponentState(state, GetQuickHelpText(state)));
				return;
			}

			// Reached only when an unfinished mesh was found, so the starting state from
			// DefaultState is reported.
			Output.SetIfNotNull(State, new ComponentState(state, GetQuickHelpText(state)));
		}

		/// <summary>
		/// Maps each state to fixed help text. NeedsUpdate and RefreshRequired share a message,
		/// only UpToDate returns HTML, and any unlisted state gives "indeterminate.".
		/// </summary>
		internal static string GetQuickHelpText(Melmedex.ProjectSchematic.State state)
		{

			string common_result = "";
			if (state == Melmedex.ProjectSchematic.State.UpToDate)
			{
				common_result = "<p>All output data has been generated.</p><p><a href=\"wb2_help\">MELMEDEX Workbench</a></p>";
			}
			else if (state == Melmedex.ProjectSchematic.State.NeedsAttention)
				common_result = "Input data is missing.";
			else if (state == Melmedex.ProjectSchematic.State.NeedsUpdate)
				common_result = "Input data has been modified.";
			else if (state == Melmedex.ProjectSchematic.State.RefreshRequired)
				common_result = "Input data has been modified.";
			else if (state == Melmedex.ProjectSchematic.State.Interrupted)
				common_result = "Processing has been interrupted.";
			else if (state == Melmedex.ProjectSchematic.State.Error)
				common_result = "Error.";
			else if (state == Melmedex.ProjectSchematic.State.Pending)
				common_result = "Input changes are pending.";
			else if (state == Melmedex.ProjectSchematic.State.Preparing)
				common_result = "Exposed output data has not been fully generated.";
			else if (state == Melmedex.ProjectSchematic.State.RequiresUserIntervention)
				common_result = "Edit required.";
			else if (state == Melmedex.ProjectSchematic.State.Disabled)
				common_result = "Disabled.";
			else
				common_result = "indeterminate.";
			return common_result;
		}
	
	} // public class 
	
} // namespace 
