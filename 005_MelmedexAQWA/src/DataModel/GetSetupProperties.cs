using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Utilities;
using Melmedex.AQWA.Commands;
using Melmedex.Core;

namespace Melmedex.AQWA.DataModel
{
	/// <summary>
	/// This is the GetSolutionProperties class definition.  Accesses the properties of this object for
	/// viewing in the properties view.
	/// </summary>
	
	[QueryAttribute(Exposure = ExposureLevel.Internal)]
	public partial class GetSetupProperties : Melmedex.Core.Commands.IQuery
	{
		[ParameterAttribute()]
		public DataContainerReference Container;
	
	
		/// <summary>
		/// DataReference for the Setup data entity.
		/// </summary>
		
		[ParameterAttribute(IsReturnValue = true, IsOptional = true)]
		public Output<DataReference> PropertiesEntity;
	
		
			
			
		/// <summary>
		/// Unlike GetSetupQuery, this writes the physics, solver and analysis type into the Setup
		/// object each time it runs, so the property view shows current values.
		/// </summary>
		public void Execute(Melmedex.Core.Commands.IQueryContext context)
		{
			DataObjectContainer container = null;
			
			using (context.ContainerReadLock(Container))
			{
				container = (DataObjectContainer)context.Project.GetContainerObject(Container, AQWACommandsStringConstants.MagicKey);
			}

			// A missing container leaves PropertiesEntity unset, which the optional return value
			// allows.
			if (container != null)
			{
				// These assignments happen under the container lock, taken again after the
				// lookup.
				string physicsType = CoreAddin.GetPhysicsTypeString(context, Container);
				string analysisType = CoreAddin.GetAnalysisTypeString(context, Container);
				DataReference dataReference = null;
				using (context.ContainerReadLock(Container))
				{
				SetupDataObject setupDO = container.GetDataObjectsByType<SetupDataObject>().GetSingleItem();
				
				//Synchronize the properties with the associated support objects	
				
				//Synchronize the physics type
				setupDO.PhysicsType = physicsType;

				//Synchronize the solver type
				setupDO.SolverType = "AQWA";

				//Synchronize the analysis type
				setupDO.AnalysisType = analysisType;
					
				dataReference = setupDO.GetDataReference();
				}

				// The reference is to the same Setup object that was just updated, not a copy.
				Output.SetIfNotNull(PropertiesEntity, dataReference);
			}
		}
	}
	
}
