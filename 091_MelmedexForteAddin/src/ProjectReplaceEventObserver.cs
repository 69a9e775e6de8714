/*
 * Watches for the ProjectAboutToReplace event and, before the project is replaced, calls
 * Addin.exitForte once for each setup container that holds ForteSetupData. IsMatch filters events
 * by topic and name. Receive then walks the containers, reading each under a read lock.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.ForteAddin.Data;

namespace Melmedex.ForteAddin
{
	/// <summary>
	/// Closes Forte when the current project is about to be replaced.
	/// </summary>
	internal class ProjectReplaceEventObserver : IEventFilter, IEventObserver
	{
		public void Receive(IEvent eventInfo)
		{
			IFullContext context = (IFullContext)eventInfo.GetData("CommandContext");
			try
			{
				foreach (DataContainerReference setupContainer in context.Project.GetContainersByType("Melmedex.ForteAddin.Addin:ForteSetupContainer"))
				{
					DataReference setupData = null;
					using (context.ContainerReadLock(setupContainer))
					{
						// Only whether a ForteSetupData entity exists matters, so the loop stops
						// at the first one.
						foreach (DataReference dataReference in context.Project.GetDataReferencesByType(setupContainer, ForteSetupData.EntityName))
						{
							setupData = dataReference;
							break;
						}
					}
					if (setupData != null)
					{
						Addin.exitForte(context);
					}
				}
			}
			catch (ApplicationBusyException)
			{
				throw;
			}
			catch (Exception e)
			{
				Console.WriteLine(e.ToString());
			}
		}

		public bool IsMatch(IEvent eventInfo)
		{
			// Events with an empty or missing topic or name never match.
			if (string.IsNullOrEmpty(eventInfo.Topic) || string.IsNullOrEmpty(eventInfo.Name))
			{
				return false;
			}
			return eventInfo.Topic.Equals("Project") && eventInfo.Name.Equals("ProjectAboutToReplace");
		}
	}
}
