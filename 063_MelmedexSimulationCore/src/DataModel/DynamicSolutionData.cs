/*
 * Defines three dynamic data objects for simulation solutions whose type specs are looked up in
 * the container by name, or built on the spot when the container has none. DynamicSolutionData
 * serves the transfer-data protocol. AcquireDataConnection opens a keyed connection, RetrieveData
 * uses that key to fetch transfer data, or to generate it for a cell in a suitable state, and
 * ReleaseDataConnection closes the connection. Each of these goes through a helper built on this
 * object's own data reference. Its transferDataMap is written out and restored through the
 * persisted-data hooks, DynamicSolutionObject persists an analysis state and two flags the same
 * way, and DynamicSolutionDataInternal carries no extra state.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Addins.Infrastructure.StaticHelpers;

using Melmedex.Simulation.Core.Commands;
using Melmedex.Simulation.Core.Queries;
using Melmedex.Core.DataModel;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

namespace Melmedex.Simulation.Core.DataModel
{
	public class DynamicSolutionData : DynamicDataObject, IResettable, ITransferData
	{
		/// <summary>
		/// Written out as primitives by AugmentPersistedData and handed to the conversion helper as
		/// the target to fill in ProcessAugmentedPersistedData, so the same dictionary instance is
		/// kept across a load.
		/// </summary>
		public Dictionary<string, TransferData> transferDataMap;

		public DynamicSolutionData( DataEntitySpec spec, string name, DataObjectContainer cont )
			: base( spec, name, cont )
		{
	   		transferDataMap = new Dictionary<string, TransferData>();
		}
		
		/// <summary>
		/// Resolves or builds the spec from the type name first, then chains to the spec
		/// constructor.
		/// </summary>
		public DynamicSolutionData( string typeName, string name, DataObjectContainer cont )
			: this( CreateTypeSpec( typeName, cont ), name, cont )
		{
	   		transferDataMap = new Dictionary<string, TransferData>();
		}
		
		void IResettable.Reset()
		{

		}
		
		/// <summary>
		/// Reuses a spec the container already knows under typeName. A missing spec, whether
		/// reported by the not-found exception or by a null result, leads to a new internal spec
		/// with a TransferType string member, a deprecated alias, and the three transfer commands
		/// bound as methods by name.
		/// </summary>
		protected static DataEntitySpec CreateTypeSpec( string typeName, DataObjectContainer cont )
		{
			DataEntitySpec spec = null;
			try
			{
				spec = (DataEntitySpec)cont.GetTypeSpec( typeName );
			}
			catch ( Melmedex.Core.DataSpecs.TypeSpecRepository.TypeSpecNotFoundException )
			{
			}
			
			if( spec == null )
			{
				spec = new DataEntitySpec( typeName );
				spec.DeprecatedAlias = "SimulationSolutionData";
				spec.AddMember( "TransferType", new Melmedex.Core.DataSpecs.StringSpec() );
				spec.Usage = Melmedex.Core.DataSpecs.SpecUsage.Internal;
				spec.AddMethod( "AcquireDataConnection", typeof( AcquireSimulationSolutionConnectionCommand ) );
				spec.AddMethod( "RetrieveData", typeof( RetrieveSimulationDataCommand ) );
				spec.AddMethod( "ReleaseDataConnection", typeof( ReleaseSimulationDataConnectionCommand ) );
			}
			return spec;
		}

		/// <summary>
		/// Adds the map under the key transferDataMap before the base pairs;
		/// ProcessAugmentedPersistedData reads that same key back, so both sides must keep the name
		/// in step.
		/// </summary>
		public override void AugmentPersistedData( IDictionary<string, object> dataPairs, Melmedex.Core.Commands.IProtectedContext context )
		{
			dataPairs.Add("transferDataMap", DataTransferHelper.ConvertTransferDataMapToPrimitives(context,transferDataMap));
			base.AugmentPersistedData( dataPairs, context );
		}

		public override void ProcessAugmentedPersistedData( ReadOnlyDictionary<string, object> dataPairs, Melmedex.Core.Commands.IProtectedContext context )
		{
			// Expects the primitives dictionary written under transferDataMap; the cast fails if
			// the stored value is of another type.
			Dictionary<string,object> transferDataMapPrimitives = (Dictionary<string,object>) dataPairs["transferDataMap"];
			DataTransferHelper.ConvertToTransferDataMapFromPrimitives(context, transferDataMapPrimitives, transferDataMap);
			// Rebinds the RetrieveData method on the loaded spec to RetrieveSimulationDataCommand,
			// replacing whatever reference the spec held; a spec that is not a DataEntitySpec is
			// left as it is.
			CommandReference retrieveDataCommand = new CommandReference(typeof(RetrieveSimulationDataCommand));
			DataEntitySpec entitySpec = this.TypeSpec as DataEntitySpec;
			if (entitySpec != null)
			{
				entitySpec.Methods["RetrieveData"] = retrieveDataCommand;
			}
			base.ProcessAugmentedPersistedData( dataPairs, context );
		}

		// ITransferData implementation
		public Guid AcquireDataConnection( IFullContext context, ITransferDataArgs args )
		{
			// Only SimSolutionTransferDataArgs carries the DataType and AdditionalPrerequisites
			// read below; a null args also fails this check and throws.
			if ( !(args is SimSolutionTransferDataArgs))
				throw new ArgumentException("The given DataTransferArgs must be of type SimSolutionTransferDataArgs", "args");

			SimSolutionTransferDataArgs transferArgs = args as SimSolutionTransferDataArgs;

			DataReference solutionDataReference = GetDataReference();

			AcquireDataConnectionHelper helper = new AcquireDataConnectionHelper(solutionDataReference, transferArgs.DataType, transferArgs.AdditionalPrerequisites);
			// The returned key comes from the helper alone; the checks below never change it and
			// can at most signal the container as modified.
			Guid key = helper.Execute(context);

			// Physics and analysis type are read from the system that owns the solution container,
			// and they gate the signalling below.
			DataReference rootContainer = Queries.GetSystemType.InvokeAndWait(context, solutionDataReference.Container).TryFirst();
            string physicsType = DataModelHelper.GetProperty<string>(context, rootContainer, "PhysicsType");
            string analysisType = DataModelHelper.GetProperty<string>(context, rootContainer, "AnalysisType");

            // The signal fires only when all of these hold: a MechanicalSolution transfer from a
            // Structural system with Modal or Static analysis, a setup container holding a setup
            // entity whose FutureIntent is false, no existing connections for the additional
            // prerequisites under this key, and a first component in TransferReady state. With any
            // other physics or analysis type, the key is returned with no signal.
            if (transferArgs.DataType == "MechanicalSolution" && physicsType == "Structural") 
			{
                if (analysisType == "Modal" ||
                    analysisType == "Static" )
                {
                    DataSourceHelper simSetupHelper = new DataSourceHelper(context);

                    DataContainerReference simSetupContainer = simSetupHelper.GetSourceContainer(solutionDataReference.Container, "Melmedex.Simulation.Core.Addin:SimulationSetup", false);
                    if (simSetupContainer != null)
                    {
                        DataReference mechSetup = simSetupHelper.GetEntity(simSetupContainer, simSetupHelper.GetSimulationSetupEntityType(simSetupContainer));
                        if (mechSetup != null && (!DataModelHelper.GetProperty<bool>(context, mechSetup, "FutureIntent")))
                        {
                            if (!(helper.AdditionalPrerequisitesConnectionsExist(context, solutionDataReference.Container, transferArgs.AdditionalPrerequisites, key)))
                            {
                                System.Collections.ObjectModel.ReadOnlyCollection<DataReference> componentReferences = Melmedex.ProjectSchematic.Queries.GetComponentsForContainerQuery.InvokeAndWait(context, solutionDataReference.Container, false);
                                if (componentReferences != null)
                                {
                                    DataReference componentReference = componentReferences.TryFirst();
                                    if (componentReference != null)
                                    {
                                        Melmedex.ProjectSchematic.Queries.ComponentState componentState = Melmedex.ProjectSchematic.Queries.GetComponentStateQuery.InvokeAndWait(context, componentReference);
                                        // Any component state other than TransferReady leaves the
                                        // container untouched.
                                        if (componentState.State == Melmedex.ProjectSchematic.State.TransferReady)
                                            StateSignaling.SignalModified(context, solutionDataReference.Container);
                                                                                
                                    }
                                }
                            }
                        }
                    }
                }
			}
			return key;
		}

		/// <summary>
		/// Looks up the latest transfer data for connectionKey. When none exists and the cell is
		/// TransferReady or ChildOutOfDate, transfer data is generated for the container and the
		/// lookup runs once more. Any other state, or a second miss, returns null to the caller.
		/// </summary>
		public DataReference RetrieveData( IFullContext context, Guid connectionKey )
		{
			DataReference solutionDataReference = GetDataReference();
			RetrieveDataHelper helper = new RetrieveDataHelper(solutionDataReference, connectionKey);
			DataReference latestTransferDataReference = helper.Execute(context);

			if( latestTransferDataReference == null )
			{
				var State = StateHelper.GetCellState(context, solutionDataReference.Container);
				if( State == ProjectSchematic.State.TransferReady || State == ProjectSchematic.State.ChildOutOfDate )
				{
					DataTransferHelper.GenerateTransferData( context, solutionDataReference.Container );
					latestTransferDataReference = helper.Execute(context);
				}
			}
			return latestTransferDataReference;
		}

		/// <summary>
		/// Expects the key that AcquireDataConnection returned; the helper is built on this
		/// object's reference just as in the other two transfer methods.
		/// </summary>
		public void ReleaseDataConnection( IFullContext context, Guid connectionKey )
		{
			DataReference solutionDataReference = GetDataReference();
			ReleaseDataConnectionHelper helper = new ReleaseDataConnectionHelper(solutionDataReference, connectionKey);
			helper.Execute(context);
		}
	}

	/// <summary>
	/// Uses the same spec lookup as DynamicSolutionData, but with no transfer members or methods,
	/// no transfer map and empty persistence hooks.
	/// </summary>
	public class DynamicSolutionDataInternal : DynamicDataObject, IResettable
	{
		public DynamicSolutionDataInternal( DataEntitySpec spec, string name, DataObjectContainer cont )
			: base( spec, name, cont )
		{

		}
		
		public DynamicSolutionDataInternal( string typeName, string name, DataObjectContainer cont )
			: this( CreateTypeSpec( typeName, cont ), name, cont )
		{

		}
		
		void IResettable.Reset()
		{

		}
		
		/// <summary>
		/// Falls back to a bare spec with no members when the container has none under typeName.
		/// </summary>
		protected static DataEntitySpec CreateTypeSpec( string typeName, DataObjectContainer cont )
		{
			DataEntitySpec spec = null;
			try
			{
				spec = (DataEntitySpec)cont.GetTypeSpec( typeName );
			}
			catch ( Melmedex.Core.DataSpecs.TypeSpecRepository.TypeSpecNotFoundException )
			{
			}
			
			if( spec == null )
			{
				spec = new DataEntitySpec( typeName );

			}
			return spec;
		}

		/// <summary>
		/// Neither hook adds or reads pairs, and neither calls the base, so persistence takes
		/// nothing from this object.
		/// </summary>
		public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
		{
		}

		public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
		{
		}

	}

	/// <summary>
	/// Holds the solution's analysis state and flags as plain fields that travel through the
	/// persistence hooks rather than through spec members.
	/// </summary>
	public class DynamicSolutionObject : DynamicDataObject
	{
		public ProjectSchematic.State AnalysisState;
		public Boolean ResultsDownloadRequired;
        public Boolean AttentionRequired;
        /// <summary>
        /// Set to false on construction; it is not among the pairs that AugmentPersistedData
        /// writes.
        /// </summary>
        public Boolean IsModifiedDueToDesignPointZeroOnlyDataChange;
        

		/// <summary>
		/// New objects start in the UpToDate state with every flag false.
		/// </summary>
		public DynamicSolutionObject( DataEntitySpec spec, string name, DataObjectContainer cont )
			: base( spec, name, cont )
		{
		    AnalysisState = ProjectSchematic.State.UpToDate;
			ResultsDownloadRequired = false;
            AttentionRequired = false;
            IsModifiedDueToDesignPointZeroOnlyDataChange = false;
		}
		
		public DynamicSolutionObject( string typeName, string name, DataObjectContainer cont )
			: this( CreateTypeSpec( typeName, cont ), name, cont )
		{

		}
		
		protected static DataEntitySpec CreateTypeSpec( string typeName, DataObjectContainer cont )
		{
			DataEntitySpec spec = null;
			try
			{
				spec = (DataEntitySpec)cont.GetTypeSpec( typeName );
			}
			catch ( Melmedex.Core.DataSpecs.TypeSpecRepository.TypeSpecNotFoundException )
			{
			}

			if (spec == null) //Entity being created
			{
				// A new spec gets three members: a Caption string labelled by a resource key with
				// default Solution, a ResultId integer defaulting to -1, and an internal boolean
				// defaulting to false. The captionSpec variable is reused for each of the three
				// member specs.
				spec = new DataEntitySpec(typeName);
				Melmedex.Core.DataSpecs.DataSpec captionSpec = new Melmedex.Core.DataSpecs.StringSpec();
				captionSpec.Label = "ID_Spec_Solution_Caption";
				captionSpec.Default = "Solution";
				spec.AddMember("Caption", captionSpec);

				captionSpec = new Melmedex.Core.DataSpecs.IntegerSpec<int>();
				captionSpec.Default = -1;
				spec.AddMember("ResultId", captionSpec);

				captionSpec = new Melmedex.Core.DataSpecs.BooleanSpec();
				captionSpec.Default = false;
				captionSpec.Usage = Melmedex.Core.DataSpecs.SpecUsage.Internal;
				spec.AddMember("ShouldInvalidateSolutionOnNextMechanicalStart", captionSpec);
            }
			return spec;
		}

		public override void AugmentPersistedData( IDictionary<string, object> dataPairs, IProtectedContext context )
		{
			// The state is stored as its int value and cast back to the enum on load; the three
			// key names must match those read in ProcessAugmentedPersistedData.
			dataPairs.Add( "AnalysisState", (int) AnalysisState );
			dataPairs.Add( "ResultsDownloadRequired", ResultsDownloadRequired );
			dataPairs.Add( "AttentionRequired", AttentionRequired );			

			base.AugmentPersistedData( dataPairs, context );
		}

		public override void ProcessAugmentedPersistedData( ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context )
		{
			// Assumes all three keys written by AugmentPersistedData are present and hold the
			// types they were saved with.
			AnalysisState = (ProjectSchematic.State)dataPairs[ "AnalysisState" ];
			ResultsDownloadRequired = (bool)dataPairs[ "ResultsDownloadRequired" ];
			AttentionRequired = (bool)dataPairs[ "AttentionRequired" ];

			base.ProcessAugmentedPersistedData( dataPairs, context );
		}

	}

}
