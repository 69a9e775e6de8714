using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;

namespace Melmedex.MultiphysicsCoupling.Core.Queries
{ 
	///<summary>
	/// Returns the collection of participants in a container. If no participants are in the container, the collection is empty.
	///</summary>
	[DataContainerMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Setup",
		"GetParticipants")]
	[Query("GetParticipantsQuery", Namespace = "MultiphysicsCoupling", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Private)]
	public partial class GetParticipantsQuery : Melmedex.Core.Commands.IQuery
	{ 
		///System coupling setup container.
		[Parameter]
		public DataContainerReference Container;
		///Collection of the participants in the container.
		[Parameter(IsReturnValue=true)]
		public Output<DataReferenceSet> Participants;

		/// <summary>
		/// The container argument is validated first, so a bad Container is rejected before the
		/// project is searched. The connections data object is then resolved and bound to its type,
		/// the same way as in GetParticipant.
		/// </summary>
		public void Execute(IQueryContext context)
		{
			QueryHelper.ValidateContainerArgument(Container);
			DataReference dataReference = QueryHelper.GetDataReferenceFromContainer(context, Container,
				"CouplingPartcipantConnectionsDataObject");
			ParticipantConnectionsDataObject participantConnectionsDataObject = context.Project.Bind<ParticipantConnectionsDataObject>(dataReference);
			// The set returned by the data object is passed on without filtering.
			Melmedex.Core.Commands.Output.SetIfNotNull(Participants, participantConnectionsDataObject.GetParticipants());

		}
	}
}
