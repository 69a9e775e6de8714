/*
 * Looks up an AQWA setup container under a read lock and returns a data reference to its one setup
 * data object as this query's result.
 */
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.AQWA.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core;

namespace Melmedex.AQWA.DataModel
{
	/// <summary>
	///  Get the DataReference for the Setup data entity.
	/// </summary>
	
	[QueryAttribute("GetSetupQuery", Namespace = "AQWA")]
	[DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaSetup", "GetSetup")]
	public partial class GetSetupQuery : Melmedex.Core.Commands.IQuery
	{
		/// <summary>
		/// Setup Container.
		/// </summary>
		
		[ParameterAttribute()]
		public DataContainerReference Container;
	
	
		/// <summary>
		/// DataReference for the Setup data entity.
		/// </summary>
		
		[ParameterAttribute(IsReturnValue = true)]
		public Output<DataReference> ScriptEntity;
	
		
			
			
		public void Execute(IQueryContext context)
		{
			DataObjectContainer container = null;
			
			// The read lock covers only fetching the container object; the setup-object lookup
			// below runs after it is released.
			using (context.ContainerReadLock(Container))
			{
				container = (DataObjectContainer)context.Project.GetContainerObject(Container, AQWACommandsStringConstants.MagicKey);
			}
	
			// When no container is found, ScriptEntity is left unset.
			if (container != null)
			{
				SetupDataObject setupDO = container.GetDataObjectsByType<SetupDataObject>().GetSingleItem();
					
				DataReference dataReference = setupDO.GetDataReference();

				// ScriptEntity is marked as the return value, so this reference is what callers
				// receive.
				Output.SetIfNotNull(ScriptEntity, dataReference);
			}
		}
	}
	
}
