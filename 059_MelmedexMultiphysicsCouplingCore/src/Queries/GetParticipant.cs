using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;

namespace Melmedex.MultiphysicsCoupling.Core.Queries
{ 
	///<summary>
	/// Returns the participant with a given name from a system coupling setup container.
	///</summary>
	[DataContainerMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Setup",
		"GetParticipant")]
	[Query("GetParticipant", Namespace = "MultiphysicsCoupling", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Private)]
	public partial class GetParticipant : Melmedex.Core.Commands.IQuery
	{ 
		///System coupling setup container.
		[Parameter]
		public DataContainerReference Container;
		///The internal name or display name of the participant.
		[Parameter]
		public string Name;
		///The participant that matches the specified name.
		[Parameter(IsReturnValue=true)]
		public Output<DataReference> Participant;

		/// <summary>
		/// Finds the participant through the container's participant-connections data object.
		/// Whether Name matches an internal or a display name is decided by GetParticipant on that
		/// object.
		/// </summary>
		public void Execute(IQueryContext context)
		{
			QueryHelper.ValidateContainerArgument(Container);
			// This data object key must stay the same as the one in GetParticipantsQuery, because
			// both queries read the same object.
			DataReference dataReference = QueryHelper.GetDataReferenceFromContainer(context, Container,
				"CouplingPartcipantConnectionsDataObject");
			ParticipantConnectionsDataObject participantConnectionsDataObject = context.Project.Bind<ParticipantConnectionsDataObject>(dataReference);
			Melmedex.Core.Commands.Output.SetIfNotNull(Participant, participantConnectionsDataObject.GetParticipant(Name));

		}
	}
}
