/*
 * Appends to, clears or reads the log, but only when its stream is a SynchronizedLogStream with no
 * SynchronizeAction set. Content stays empty except for Get, which returns a LogPartialInfo string
 * built from the stream id, completion flag and text. Status is applied before the action and
 * OnLogChanged is raised after it.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.ACT.Core.Messages;


namespace Melmedex.ACT.WorkBench.Queries
{
	[Command ("SynchronizeLog", Namespace="Extensions", Exposure=ExposureLevel.VIEWABLE)]
	public partial class SynchronizeLogQuery : ICommand
	{
		#region Parameters
		[Parameter]
		public SynchronizeAction Action;

		[Parameter]
		public LogStatus Status;

		[Parameter]
		public string Message;

		[Parameter (IsReturnValue = true)]
		public Output<string> Content;
		#endregion

		#region Execute
		/// <summary>
		/// Executed the command.
		/// </summary>
		/// <param name="context">The context on which this command may act.</param>
		public void Execute (IFullContext context)
		{
			//set output to empty string as default
			Content.Set ("");

			//if not synonized stream, return nothing
			SynchronizedLogStream logStream = Log.Stream as SynchronizedLogStream;
			// This early exit leaves Status unchanged and skips OnLogChanged.
			if (logStream == null || logStream.SynchronizeAction != null)
			{
				return;
			}

			Log.Status = Status;

			switch (Action)
			{
				case SynchronizeAction.Append:
					logStream.Write (Message);
					break;

				case SynchronizeAction.Clear:
					logStream.Clear ();
					break;

				case SynchronizeAction.Get:
				{
					// For Get, Message carries the timeout as integer text; Int32.Parse throws on
					// null or non-numeric input.
					int timeout = Int32.Parse (Message);

					bool isComplete = false;
					string returnText = logStream.GetLastContent (timeout, out isComplete);
					LogPartialInfo info = new LogPartialInfo (logStream.Id, isComplete, returnText);
					returnText = info.ToString ();
					Content.Set (returnText);
				}
					break;
			}

			Log.OnLogChanged ();
		}
		#endregion
	}
}
