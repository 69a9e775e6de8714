/*
 * Submits one command as an RSM job from the constructor: it builds a factory and a submission
 * client, describes the job, then keeps the interaction client that SubmitAndWait returns.
 */
using Melmedex.Rsm.Client.Core;
using Melmedex.Rsm.Client.Core.Data.Submission;


namespace Melmedex.ACT.Core.RSM
{
	public class RSMService
	{
		public RSMService(string name, string cmd, string args, string cluster, string queue)
		{
			ISubmissionFactory submissionFactory = SubmissionFactory.CreateAuto(Requirements.CreateRsm());
			ISubmissionClient submissionClient = submissionFactory.CreateSubmissionClient();

			// A name of "Mesh" gives "ACT_Mesh" for the job name, the description and the command
			// name alike.
			JobDataDefinition jobDataDef = new JobDataDefinition("ACT_" + name, "ACT_" + name, "E:/rsm");
			JobDestinationDefinition destinationDef = new JobDestinationDefinition(cluster, queue);
			CommandDefinition cmdDef = new CommandDefinition("ACT_" + name, cmd, "", args);

			_interactionClient = submissionClient.SubmitAndWait(destinationDef, jobDataDef, cmdDef);
		}

		#region Members

		Rsm.Client.Core.IInteractionClient _interactionClient;

		#endregion
	}
}
