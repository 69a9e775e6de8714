/*
 * Lists the states of a progress run, from NotStarted through Running to Interrupted, Aborted or
 * Completed, with Unknown as a further state.
 */
using Melmedex.ACT.Interfaces.Common;
using Melmedex.Utilities.Sdk;


using Melmedex.Utilities;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.UserInterface
{
	[Published]
	public enum ProgressStatus
	{
		[Published]
		NotStarted,

		[Published]
		Running,

		[Published]
		Interrupted,

		[Published]
		Aborted,

		[Published]
		Completed,

		[Published]
		Unknown
	}
}
